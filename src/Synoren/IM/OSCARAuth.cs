/*
 * Computes a challenge response by taking the MD5 of the server challenge, the MD5 of the password
 * and a fixed client-identification string, and returns the result as base64.
 */
#region OSCAR

using System;
using System.Text;
namespace Synoren.IM
{
    public class OSCARAuth
    {
        public static string Auth(string challengestr, string password)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            // The password hash enters as 16 raw bytes, not hex, and all text is UTF-8, so the
            // result is a 24-character base64 string.
            byte[] buffer = MD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password));

            byte[] challenge = System.Text.Encoding.UTF8.GetBytes(challengestr);
            System.IO.MemoryStream MS = new System.IO.MemoryStream();
            MS.Write(challenge, 0, challenge.Length);
            MS.Write(buffer, 0, buffer.Length);
            string constr = "AOL Instant Messenger (SM)";
            challenge = System.Text.Encoding.UTF8.GetBytes(constr);
            MS.Write(challenge, 0, challenge.Length);

            MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            challenge = MS.ToArray();
            buffer = MD5.ComputeHash(challenge);

            return System.Convert.ToBase64String(buffer);
        }
    }
}
#endregion
