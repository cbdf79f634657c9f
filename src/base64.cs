/*
 * Converts between bytes and Base64-style text using its own 64-character alphabet rather than the
 * standard one, so the text matches standard Base64 only in structure. encode packs every 3 input
 * bytes into 4 table characters, pads a final short group with '=', and adds a newline after every
 * 72 source bytes. decode strips the newlines and reverses the packing.
 */
using System;
using UnityEngine;
using System.Text;
 

public class Base64
{
    // UTF-8のByte配列をBase64に変換するStatic関数
    private static byte[] encodeData = new byte[64];
    private static string charSet = "qglanSvy0DUY26o78it9/TbMORWcdNkFJmrwz1Cu+EGIKjfp4PLAVZesXxQHB35h";
    static Base64()
    {
        // The table maps each 6-bit value from 0 to 63 to the character code at that position in
        // charSet.
        encodeData = new byte[64];
        for (int i = 0; i < 64; i++)
        {
            byte temp = (byte)charSet[i];
            encodeData[i] = temp;
        }
    }

    public static string encode(string s)
    {
        return Base64.encode(Encoding.UTF8.GetBytes(s));
    }
    public static string encode(byte[] src)
    {
        return Base64.encode(src, 0, src.Length);
    }
    public static string encode(byte[] src, int start, int length)
    {
        // There are four output characters for each started group of three bytes, plus one newline
        // for each full 72 bytes. For example, a length of 5 gives (7/3)*4 + 0 = 8.
        byte[] dst = new byte[(length + 2) / 3 * 4 + length / 72];

        int x = 0;
        int dstIndex = 0;
        int state = 0; // which char in pattern
        int old = 0; // previous byte
        int len = 0; // length decoded so far
        int max = length + start; // max source index

        for (int srcIndex = start; srcIndex < max; srcIndex++)
        {
            x = src[srcIndex] & 0xFF;
            // state counts 1, 2, 3 through each byte group; case 3 writes two characters and
            // resets it to 0.
            int r1 = ++state;
            switch (r1)
            {
                case 1:
                    dst[dstIndex++] = encodeData[(x >> 2) & 0x3F];
                    break;
                case 2:
                    dst[dstIndex++] = encodeData[((old << 4) & 0x30) + ((x >> 4) & 0xf)];
                    break;
                case 3:
                    dst[dstIndex++] = encodeData[((old << 2) & 0x3C) + ((x >> 6) & 0x3)];
                    dst[dstIndex++] = encodeData[x & 0x3F];
                    state = 0;
                    break;
            }
            old = x;
            if (++len >= 72)
            {
                dst[dstIndex++] = (byte)'\n'; // 改行コード
                len = 0;
            }
        }

        // A leftover state of 1 or 2 means one or two trailing bytes. Their remaining bits are
        // written, shifted, into one final character, followed by '=' padding up to four
        // characters.
        switch (state)
        {
            case 1:
                dst[dstIndex++] = encodeData[(old << 4) & 0x30];
                dst[dstIndex++] = (byte)'=';
                dst[dstIndex++] = (byte)'=';
                break;
            case 2:
                dst[dstIndex++] = encodeData[(old << 2) & 0x3C];
                dst[dstIndex++] = (byte)'=';
                break;
        }

        return Encoding.UTF8.GetString(dst);
    }

    // Base64とされているStringをByte配列に変換するStatic関数
    public static byte[] decode(string s)
    {
        int equalsSignCount = 0;

        //改行コードがあれば消去
        s = s.Replace("\n", "");

        if (s.EndsWith("="))
            equalsSignCount++;
        if (s.EndsWith("=="))
            equalsSignCount++;

        // Three bytes for every four characters, minus one for each '='. For example, 8 characters
        // ending in '=' give (11/4)*3 - 1 = 5.
        byte[] dst = new byte[(s.Length + 3) / 4 * 3 - equalsSignCount];

        int dstIndex = 0;

        try
        {
            // 文字列をループして変換していく
            for (int srcIndex = 0; srcIndex < s.Length; srcIndex++)
            {
                // その文字のテーブル位置
                int pos = charSet.IndexOf(s[srcIndex]);

                // テーブルにない文字列 = Padding文字だった場合抜ける
                if (pos == -1)
                    break;

                // srcIndex % 4 is the character's place in its group; each place splits its 6 bits
                // between the current byte and the start of the next.
                switch (srcIndex % 4)
                {
                    case 0: // 最初のバイトだったら先頭6ビットで初期化
                        dst[dstIndex] = (byte)(pos << 2);
                        break;
                    case 1: // 2番目のバイトだったら直前16ビットで初期化かその位置で足す
                        dst[dstIndex++] |= (byte)((pos >> 4) & 0x3);
                        dst[dstIndex] = (byte)(pos << 4);
                        break;
                    case 2: // 3番目のバイトだったら直前8ビットで初期化かその位置で足す
                        dst[dstIndex++] |= (byte)((pos >> 2) & 0xF);
                        dst[dstIndex] = (byte)(pos << 6);
                        break;
                    case 3: // 4番目のバイトだったら直前で初期化かその位置で足す
                        dst[dstIndex++] |= (byte)(pos & 0x3F);
                        break;
                    default:
                        break;
                }
            }
        }
        catch (Exception)
        {

        }
        return dst;
    }
}
