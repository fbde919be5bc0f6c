using System;

namespace Skyhook.Texts
{
    /// <summary>
    /// Reusable character buffer: Replace copies new content in, growing Chars only when needed.
    /// Only the first Length characters of Chars are the content.
    /// </summary>
    public class DynamicString
    {
        public char[] Chars { get; private set; }

        public int Length { get; private set; }

        public DynamicString()
        {
            Chars = new char[16];
        }

        public void Replace(string content)
        {
            Reserve(content.Length);
            content.CopyTo(0, Chars, 0, content.Length);
            Length = content.Length;
        }

        public void Replace(DynamicString content)
        {
            Reserve(content.Length);
            Array.Copy(content.Chars, Chars, content.Length);
            Length = content.Length;
        }

        private void Reserve(int length)
        {
            if (Chars.Length < length)
                Chars = new char[length];
        }

        public override string ToString()
        {
            return new string(Chars, 0, Length);
        }
    }
}
