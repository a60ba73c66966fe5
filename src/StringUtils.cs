using UnityEngine;

public static class StringUtils
{
    const string CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

    /// <summary>
    /// Letters and digits picked at random, length characters long.
    /// </summary>
    public static string RandomString(int length)
    {
        char[] result = new char[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = CHARS[Random.Range(0, CHARS.Length)];
        }
        return new string(result);
    }
}
