// Stand-in for the BelveNex host: the context a step is loaded, saved and run in. Secrets
// are encrypted with AES under a key made from the action's CryptPassphrase and stored as
// "{AES}" and Base64. A value without that mark was typed as it stands and is read so; an
// empty value stays empty.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BelveNex.Common;
using BelveNex.Plugins;

namespace BelveNex.Core
{
    public class HostContext : IRuntimeContext
    {
        private const string Mark = "{AES}";

        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("BelveNex.Host");

        public HostContext(ActionInfo action, ActivityInfo activity)
        {
            Info = new StepInfo(action, activity);
            LogWriter = Console.Error;
        }

        public StepInfo Info { get; private set; }

        public TextWriter LogWriter { get; set; }

        public bool IsTaskAborting { get; set; }

        public int Progress { get; set; }

        public void Log(string format, params object[] args)
        {
            LogWriter.WriteLine(args.Length == 0 ? format : string.Format(format, args));
        }

        public void PumpMessages()
        {
        }

        private SymmetricAlgorithm CreateCipher()
        {
            var key = new Rfc2898DeriveBytes(Info.Action.CryptPassphrase ?? string.Empty, Salt, 1000);
            var aes = Aes.Create();
            aes.Key = key.GetBytes(32);
            aes.IV = key.GetBytes(16);
            return aes;
        }

        public string Encrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            try
            {
                using (SymmetricAlgorithm aes = CreateCipher())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(value);
                    return Mark + Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
                }
            }
            catch (Exception e)
            {
                throw new EncryptionException(e);
            }
        }

        public string Decrypt(string value)
        {
            if (value == null || !value.StartsWith(Mark, StringComparison.Ordinal))
                return value;
            try
            {
                using (SymmetricAlgorithm aes = CreateCipher())
                {
                    byte[] cipher = Convert.FromBase64String(value.Substring(Mark.Length));
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (Exception e)
            {
                throw new DecryptionException(e);
            }
        }
    }
}
