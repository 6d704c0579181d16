using System.Drawing;
using System.Windows.Forms;

namespace Zenbetix.UI;

/// <summary>
/// Explains the monthly estimate that the main window shows.
/// </summary>
internal sealed class MonthlyPercentInfoForm : Form
{
    public MonthlyPercentInfoForm()
    {
        var infoLabel = new Label
        {
            Location = new Point(12, 12),
            Size = new Size(360, 110),
            Text = "این درصد، تخمینی از میزان ارسال در ماه جاری شمسی است: تعداد روزهایی از این ماه که دست‌کم یک ارسال موفق داشته‌اند، تقسیم بر تعداد روزهای همین ماه.\r\n\r\nبرای نمونه، ۱۵ روز با ارسال موفق در ماهی ۳۰ روزه، ۵۰٪ نشان داده می‌شود."
        };
        var okButton = new Button { DialogResult = DialogResult.OK, Location = new Point(152, 130), Size = new Size(80, 28), Text = "تایید", UseVisualStyleBackColor = true };

        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(7F, 14F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(384, 170);
        Controls.Add(infoLabel);
        Controls.Add(okButton);
        Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        RightToLeft = RightToLeft.Yes;
        RightToLeftLayout = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "درصد ارسال ماهانه";
    }
}
