/*
 * The reversible encoding of LPlayerUtils' saved keys and values: the UTF-8 bytes are mixed with the
 * MD5 digest of a fixed word and written as hex digits. Encode is deterministic and
 * Decode(Encode(s)) == s; text that is not such a code decodes to "".
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class LMD5Code
{
    private static readonly byte[] m_key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("LMD5Code"));

    public static string Encode(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= m_key[i % m_key.Length];
        }
        return Convert.ToHexString(bytes);
    }

    public static string Decode(string code)
    {
        try
        {
            byte[] bytes = Convert.FromHexString(code);
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= m_key[i % m_key.Length];
            }
            return Encoding.UTF8.GetString(bytes);
        }
        catch (FormatException)
        {
            return "";
        }
    }
}
