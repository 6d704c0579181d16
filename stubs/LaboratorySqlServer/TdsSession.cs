// Stand-in for the laboratory's SQL Server, used by tests and local runs: one client connection
// speaking TDS 7.4 (PRELOGIN without TLS, LOGIN7, SQL batches, sp_executesql RPCs, ATTENTION).
using System.Text;

namespace LaboratorySqlServer;

internal sealed class TdsSession(Stream stream, string password)
{
    private const byte SqlBatch = 0x01, Rpc = 0x03, TabularResult = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
    private const int DefaultPacketSize = 4096;

    private readonly record struct Message(byte Type, byte[] Payload);

    private int _packetSize = DefaultPacketSize;
    private byte _packetId;

    public async Task RunAsync()
    {
        Message? message = await ReadMessageAsync();
        if (message?.Type == PreLogin)
        {
            await SendAsync(PreLoginResponse());
            message = await ReadMessageAsync();
        }
        // 94 bytes is the fixed part of LOGIN7; anything shorter is not a login.
        if (message?.Type != Login7 || message.Value.Payload.Length < 94 || !await LoginAsync(message.Value.Payload)) return;

        using var database = new LabSession();
        while ((message = await ReadMessageAsync()) is { } request)
        {
            var writer = new TokenWriter();
            switch (request.Type)
            {
                case SqlBatch:
                    Respond(writer, rpc: false, () => database.ExecuteBatch(ReadBatchText(request.Payload), new Dictionary<string, object?>()));
                    break;
                case Rpc:
                    Respond(writer, rpc: true, () => ExecuteRpc(database, request.Payload));
                    break;
                case Attention:
                    // Requests run to completion before the next packet is read, so a cancel
                    // only needs its acknowledgement.
                    writer.Done(TokenWriter.DoneToken, TokenWriter.DoneAttention, 0, 0);
                    break;
                default:
                    writer.Error(50000, 1, 16, $"TDS message type 0x{request.Type:X2} is not supported by this server.");
                    writer.Done(TokenWriter.DoneToken, TokenWriter.DoneError, 0, 0);
                    break;
            }
            await SendAsync(writer.ToArray());
        }
    }

    private static byte[] PreLoginResponse()
    {
        // VERSION, ENCRYPTION = ENCRYPT_NOT_SUP (so no TLS at all), INSTOPT = 0, MARS = off.
        var options = new (byte Token, byte[] Data)[]
        {
            (0x00, new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }),
            (0x01, new byte[] { 2 }),
            (0x02, new byte[] { 0 }),
            (0x04, new byte[] { 0 }),
        };
        var writer = new TokenWriter();
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            writer.U8(token).U16BigEndian(offset).U16BigEndian(data.Length);
            offset += data.Length;
        }
        writer.U8(0xFF);
        foreach (var (_, data) in options) writer.Bytes(data);
        return writer.ToArray();
    }

    private async Task<bool> LoginAsync(byte[] login)
    {
        int requestedPacketSize = BitConverter.ToInt32(login, 8);
        bool hasExtension = (login[27] & 0x10) != 0;
        string user = LoginString(login, 40, obfuscated: false);
        string givenPassword = LoginString(login, 44, obfuscated: true);

        var writer = new TokenWriter();
        if (!user.Equals("Sa", StringComparison.OrdinalIgnoreCase) || givenPassword != password)
        {
            writer.Error(18456, 1, 14, $"Login failed for user '{user}'.");
            writer.Done(TokenWriter.DoneToken, TokenWriter.DoneError, 0, 0);
            await SendAsync(writer.ToArray());
            return false;
        }

        int packetSize = requestedPacketSize <= 0 ? DefaultPacketSize : Math.Clamp(requestedPacketSize, 512, 32767);
        writer.EnvChange(1, "Laboratory", "master");
        writer.CollationEnvChange();
        writer.LoginAck();
        writer.EnvChange(4, packetSize.ToString(), DefaultPacketSize.ToString());
        // The client asks for features (session recovery, global transactions); acknowledging
        // none of them is allowed and simply leaves them off.
        if (hasExtension) writer.U8(0xAE).U8(0xFF);
        writer.Done(TokenWriter.DoneToken, 0, 0, 0);
        await SendAsync(writer.ToArray());
        _packetSize = packetSize;
        return true;
    }

    /// <summary>A LOGIN7 string field: offset and length (in characters) at <paramref name="at"/>.
    /// The password is obfuscated by swapping the nibbles of each byte and XOR-ing with 0xA5.</summary>
    private static string LoginString(byte[] login, int at, bool obfuscated)
    {
        int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2) * 2;
        byte[] bytes = login.AsSpan(offset, length).ToArray();
        if (obfuscated)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i] ^ 0xA5;
                bytes[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
        }
        return Encoding.Unicode.GetString(bytes);
    }

    private static int SkipAllHeaders(byte[] payload)
    {
        int length = payload.Length >= 4 ? BitConverter.ToInt32(payload, 0) : 0;
        return length >= 4 && length <= payload.Length ? length : 0;
    }

    private static string ReadBatchText(byte[] payload)
    {
        int start = SkipAllHeaders(payload);
        return Encoding.Unicode.GetString(payload, start, payload.Length - start);
    }

    /// <summary>sp_executesql: @stmt, then the @params declaration, then the parameter values by
    /// name. The first two arrive without names.</summary>
    private static BatchOutcome ExecuteRpc(LabSession database, byte[] payload)
    {
        int pos = SkipAllHeaders(payload);
        int nameLength = BitConverter.ToUInt16(payload, pos);
        pos += 2;
        string procedure;
        if (nameLength == 0xFFFF)
        {
            int id = BitConverter.ToUInt16(payload, pos);
            pos += 2;
            procedure = id == 10 ? "sp_executesql" : $"#{id}";
        }
        else
        {
            procedure = Encoding.Unicode.GetString(payload, pos, nameLength * 2);
            pos += nameLength * 2;
        }
        pos += 2; // option flags
        if (!TsqlFunction.NormalizeName(procedure).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            throw new TdsErrorException($"Could not find stored procedure '{procedure}'.", 2812);

        string? statement = null;
        var values = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        // 0x80 / 0xFF would start a further RPC in the same request; only one is supported.
        for (int index = 0; pos < payload.Length && payload[pos] != 0x80 && payload[pos] != 0xFF; index++)
        {
            int length = payload[pos++] * 2;
            string name = Encoding.Unicode.GetString(payload, pos, length);
            pos += length + 1; // name, status flags
            object? value = ReadParameterValue(payload, ref pos);
            if (index == 0 && (name == "" || name.Equals("@stmt", StringComparison.OrdinalIgnoreCase))) statement = value as string;
            else if (index == 1 && (name == "" || name.Equals("@params", StringComparison.OrdinalIgnoreCase))) continue;
            else values[name] = value;
        }
        if (statement == null)
            throw new TdsErrorException("Procedure or function 'sp_executesql' expects parameter '@stmt', which was not supplied.", 201);
        return database.ExecuteBatch(statement, values);
    }

    /// <summary>TYPE_INFO followed by the value, for the types a client sends for strings,
    /// integers, booleans and doubles.</summary>
    private static object? ReadParameterValue(byte[] p, ref int pos)
    {
        byte type = p[pos++];
        switch (type)
        {
            case 0x26: // INTN
            case 0x68: // BITN
            case 0x6D: // FLTN
            {
                pos++; // maximum length
                int length = p[pos++];
                int at = pos;
                pos += length;
                if (length == 0) return null;
                return type switch
                {
                    0x68 => (object)(p[at] != 0 ? 1L : 0L),
                    0x6D => length == 4 ? (double)BitConverter.ToSingle(p, at) : BitConverter.ToDouble(p, at),
                    _ => length switch { 1 => p[at], 2 => BitConverter.ToInt16(p, at), 4 => BitConverter.ToInt32(p, at), _ => BitConverter.ToInt64(p, at) },
                };
            }
            case 0xE7: // NVARCHAR
            case 0xEF: // NCHAR
            case 0xA7: // VARCHAR
            case 0xAF: // CHAR
            {
                Encoding encoding = type is 0xE7 or 0xEF ? Encoding.Unicode : Encoding.Latin1;
                int maxLength = BitConverter.ToUInt16(p, pos);
                pos += 2 + 5; // maximum length, collation
                if (maxLength == 0xFFFF) return ReadPlp(p, ref pos, encoding);
                int length = BitConverter.ToUInt16(p, pos);
                pos += 2;
                if (length == 0xFFFF) return null;
                pos += length;
                return encoding.GetString(p, pos - length, length);
            }
            case 0x63: // NTEXT
            case 0x23: // TEXT
            {
                pos += 4 + 5; // maximum length, collation
                int length = BitConverter.ToInt32(p, pos);
                pos += 4;
                if (length < 0) return null;
                pos += length;
                return (type == 0x63 ? Encoding.Unicode : Encoding.Latin1).GetString(p, pos - length, length);
            }
            default:
                throw new TdsErrorException($"Parameter type 0x{type:X2} is not supported by this server.");
        }
    }

    /// <summary>A partially length-prefixed value: total length, then chunks until a zero chunk.</summary>
    private static string? ReadPlp(byte[] p, ref int pos, Encoding encoding)
    {
        ulong total = BitConverter.ToUInt64(p, pos);
        pos += 8;
        if (total == ulong.MaxValue) return null;
        var bytes = new MemoryStream();
        for (int chunk; (chunk = BitConverter.ToInt32(p, pos)) != 0; pos += chunk)
        {
            pos += 4;
            bytes.Write(p, pos, chunk);
        }
        pos += 4;
        return encoding.GetString(bytes.ToArray());
    }

    private static void Respond(TokenWriter writer, bool rpc, Func<BatchOutcome> execute)
    {
        BatchOutcome outcome;
        try
        {
            outcome = execute();
        }
        catch (Exception ex)
        {
            // Whatever went wrong while executing is the client's error, not the connection's.
            var error = ex as TdsErrorException;
            writer.Error(error?.Number ?? 50000, error?.State ?? 1, error?.Class ?? 16, ex.Message);
            writer.Done(rpc ? TokenWriter.DoneProcToken : TokenWriter.DoneToken, TokenWriter.DoneError, 0, 0);
            return;
        }

        byte setDone = rpc ? TokenWriter.DoneInProcToken : TokenWriter.DoneToken;
        for (int i = 0; i < outcome.ResultSets.Count; i++)
        {
            ResultSet set = outcome.ResultSets[i];
            writer.ColumnMetadata(set.Columns);
            foreach (object?[] row in set.Rows) writer.Row(set.Columns, row);
            bool more = rpc || i < outcome.ResultSets.Count - 1;
            writer.Done(setDone, (ushort)(TokenWriter.DoneCount | (more ? TokenWriter.DoneMore : 0)), 0xC1, set.Rows.Count);
        }
        bool counted = outcome.ResultSets.Count == 0 && outcome.RecordsAffected >= 0;
        if (rpc)
        {
            if (counted) writer.Done(TokenWriter.DoneInProcToken, TokenWriter.DoneCount | TokenWriter.DoneMore, 0, outcome.RecordsAffected);
            writer.ReturnStatus(0);
            writer.Done(TokenWriter.DoneProcToken, 0, 0, 0);
        }
        else if (outcome.ResultSets.Count == 0)
        {
            writer.Done(TokenWriter.DoneToken, counted ? TokenWriter.DoneCount : (ushort)0, 0, Math.Max(outcome.RecordsAffected, 0));
        }
    }

    private async Task<Message?> ReadMessageAsync()
    {
        var header = new byte[8];
        var payload = new MemoryStream();
        while (true)
        {
            if (!await ReadExactlyAsync(header)) return null;
            int length = header[2] << 8 | header[3];
            if (length < 8) throw new IOException("Malformed TDS packet header.");
            var body = new byte[length - 8];
            if (!await ReadExactlyAsync(body)) return null;
            payload.Write(body);
            if ((header[1] & 0x01) != 0) return new Message(header[0], payload.ToArray());
        }
    }

    private async Task<bool> ReadExactlyAsync(byte[] buffer)
    {
        try
        {
            await stream.ReadExactlyAsync(buffer);
            return true;
        }
        catch (EndOfStreamException)
        {
            return false;
        }
    }

    /// <summary>Sends a response as TABULAR RESULT packets of the negotiated size.</summary>
    private async Task SendAsync(byte[] data)
    {
        int offset = 0;
        do
        {
            int length = Math.Min(_packetSize - 8, data.Length - offset);
            bool last = offset + length >= data.Length;
            var packet = new byte[length + 8];
            packet[0] = TabularResult;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[5] = 0x33; // server process id 51
            packet[6] = ++_packetId;
            Array.Copy(data, offset, packet, 8, length);
            await stream.WriteAsync(packet);
            offset += length;
        } while (offset < data.Length);
        await stream.FlushAsync();
    }
}
