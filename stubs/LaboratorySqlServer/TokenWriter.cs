// Stand-in for the laboratory's SQL Server, used by tests and local runs: builds the TDS token
// stream of a response (little-endian unless stated otherwise).
using System.Text;

namespace LaboratorySqlServer;

internal sealed class TokenWriter
{
    public const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    private const int MaxNVarCharLength = 4000;
    // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, ignore case / kana / width, sort id 52.
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    private readonly MemoryStream _buffer = new();

    public byte[] ToArray() => _buffer.ToArray();

    public TokenWriter U8(int value)
    {
        _buffer.WriteByte((byte)value);
        return this;
    }

    public TokenWriter U16(int value) => U8(value).U8(value >> 8);
    public TokenWriter U16BigEndian(int value) => U8(value >> 8).U8(value);
    public TokenWriter I32(int value) => U16(value).U16(value >> 16);
    public TokenWriter I64(long value) => I32((int)value).I32((int)(value >> 32));

    public TokenWriter Bytes(byte[] bytes)
    {
        _buffer.Write(bytes);
        return this;
    }

    private TokenWriter Ucs2(string text) => Bytes(Encoding.Unicode.GetBytes(text));
    private TokenWriter BVarChar(string text) => U8(text.Length).Ucs2(text);
    private TokenWriter UsVarChar(string text) => U16(text.Length).Ucs2(text);

    public void Error(int number, byte state, byte errorClass, string message)
    {
        const string server = "LaboratorySqlServer";
        U8(0xAA).U16(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
        I32(number).U8(state).U8(errorClass).UsVarChar(message).BVarChar(server).BVarChar("").I32(1);
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        U8(0xE3).U16(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
        U8(type).BVarChar(newValue).BVarChar(oldValue);
    }

    public void CollationEnvChange() => U8(0xE3).U16(1 + 1 + Collation.Length + 1).U8(7).U8(Collation.Length).Bytes(Collation).U8(0);

    public void LoginAck()
    {
        const string program = "SQL Server";
        U8(0xAD).U16(1 + 4 + 1 + program.Length * 2 + 4);
        // Interface T-SQL, TDS 7.4 (sent most significant byte first), program name, version 16.0.4000.
        U8(1).Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }).BVarChar(program).Bytes(new byte[] { 16, 0, 0x0F, 0xA0 });
    }

    public void Done(byte token, ushort status, ushort command, long rowCount) => U8(token).U16(status).U16(command).I64(rowCount);

    public void ReturnStatus(int value) => U8(0x79).I32(value);

    public void ColumnMetadata(List<Column> columns)
    {
        U8(0x81).U16(columns.Count);
        foreach (Column column in columns)
        {
            I32(0).U16(0x0001); // user type, flags: nullable
            switch (column.Kind)
            {
                case ColumnKind.Int: U8(0x26).U8(8); break;
                case ColumnKind.Bit: U8(0x68).U8(1); break;
                case ColumnKind.Float: U8(0x6D).U8(8); break;
                default: U8(0xE7).U16(MaxNVarCharLength * 2).Bytes(Collation); break;
            }
            string name = column.Name.Length > 128 ? column.Name[..128] : column.Name;
            BVarChar(name);
        }
    }

    public void Row(List<Column> columns, object?[] values)
    {
        U8(0xD1);
        for (int i = 0; i < columns.Count; i++)
        {
            object? value = values[i];
            switch (columns[i].Kind)
            {
                case ColumnKind.Int:
                    if (value == null) U8(0); else U8(8).I64((long)value);
                    break;
                case ColumnKind.Bit:
                    if (value == null) U8(0); else U8(1).U8((bool)value ? 1 : 0);
                    break;
                case ColumnKind.Float:
                    if (value == null) U8(0); else U8(8).I64(BitConverter.DoubleToInt64Bits((double)value));
                    break;
                default:
                    if (value == null)
                    {
                        U16(0xFFFF);
                        break;
                    }
                    // Values longer than NVARCHAR(4000) are cut to fit the declared column.
                    string text = (string)value;
                    if (text.Length > MaxNVarCharLength) text = text[..MaxNVarCharLength];
                    U16(text.Length * 2).Ucs2(text);
                    break;
            }
        }
    }
}
