using System;

/// <summary>
/// A reversible cipher for the game's saved text: each character is mixed with a fixed key and the
/// result is written as Base64. Decrypt(Encrypt(s)) == s for every string, and Decrypt("") == "".
/// </summary>
public static class EncryptionHelper
{
    private const string KEY = "CardDungeonSaveKey";

    /// <summary>
    /// Encrypts the text; an empty text stays empty.
    /// </summary>
    public static string Encrypt(string _text)
    {
        if (string.IsNullOrEmpty(_text))
        {
            return string.Empty;
        }

        byte[] bytes = new byte[_text.Length * 2];
        for (int i = 0; i < _text.Length; i++)
        {
            char mixed = (char)(_text[i] ^ KEY[i % KEY.Length]);
            bytes[i * 2] = (byte)(mixed & 0xFF);
            bytes[i * 2 + 1] = (byte)(mixed >> 8);
        }
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Decrypts a text made by Encrypt. A text that Encrypt cannot have made is returned unchanged.
    /// </summary>
    public static string Decrypt(string _text)
    {
        if (string.IsNullOrEmpty(_text))
        {
            return string.Empty;
        }

        byte[] bytes;
        try
        {
            bytes = Convert.FromBase64String(_text.Trim());
        }
        catch (FormatException)
        {
            return _text;
        }

        if (bytes.Length % 2 != 0)
        {
            return _text;
        }

        char[] chars = new char[bytes.Length / 2];
        for (int i = 0; i < chars.Length; i++)
        {
            char mixed = (char)(bytes[i * 2] | (bytes[i * 2 + 1] << 8));
            chars[i] = (char)(mixed ^ KEY[i % KEY.Length]);
        }
        return new string(chars);
    }
}
