/*
 * Builds a random string of digits and lowercase letters from a cryptographic random source;
 * ServerData uses it for a 12-character user id.
 */
using System.Text;
using System.Security.Cryptography;
using System;

public class PasswordGenerator
{
    private static readonly string passwordChars = "0123456789abcdefghijklmnopqrstuvwxyz";

    public static string GeneratePassword(int length)
    {
        StringBuilder password = new StringBuilder(length);
        using (var random = new RNGCryptoServiceProvider())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < length; i++)
            {
                random.GetBytes(buffer);
                // Four random bytes read as an unsigned int, modulo 36, pick the character: 100
                // gives index 28, 's'.
                int index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)passwordChars.Length);
                char c = passwordChars[index];
                password.Append(c);
            }
        }
        return password.ToString();
    }
}
