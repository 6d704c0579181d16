using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Zenbetix.Core;

namespace Zenbetix.UI;

/// <summary>
/// A text box for a Persian date typed as yyyy/MM/dd.
/// </summary>
internal sealed class PersianDateInput : UserControl
{
    private readonly TextBox _textBox = new()
    {
        Dock = DockStyle.Fill,
        MaxLength = 10,
        RightToLeft = RightToLeft.No,
        TextAlign = HorizontalAlignment.Center
    };

    public PersianDateInput()
    {
        Size = new System.Drawing.Size(145, 23);
        Controls.Add(_textBox);
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PersianDate Value
    {
        get => TryGetValue(out var value) ? value : default;
        set => _textBox.Text = value.ToString();
    }

    public bool TryGetValue(out PersianDate value)
    {
        value = default;
        var parts = _textBox.Text.Trim().Split('/');
        if (parts.Length != 3 ||
            !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out var year) ||
            !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out var month) ||
            !int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out var day))
            return false;

        try
        {
            value = new PersianDate(year, month, day);
            return true;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }
}
