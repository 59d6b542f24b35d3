namespace Synetors;

/// Interface representing encoding formats for text data.
public interface IEncoding
{
    /// Gets the character used to represent characters that cannot be encoded.
    char FallbackCharacter { get; }

    /// Gets the code page ID associated with the encoding.
    int CodePage { get; }

    /// Gets the name of the encoding.
    string Name { get; }

    /// Gets the number of characters stored in the byte[] starting at the specified byte index.
    int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex);

    /// Gets the maximum number of bytes produced by encoding the specified number of characters.
    int GetMaxByteCount(int charCount);

    /// Gets the maximum number of characters produced by decoding the specified number of bytes.
    int GetMaxCharCount(int byteCount);

    /// Gets the character count of the byte[] starting at the specified byte index.
    int GetCharCount(byte[] bytes, int index, int count);

    /// Gets the byte count of the char[] starting at the specified char index.
    int GetByteCount(char[] chars, int index, int count);

    /// Gets the bytes of the char[] starting at the specified char index.
    int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex);
}
