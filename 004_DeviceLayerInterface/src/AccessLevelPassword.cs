/*
 * Base for access-level passwords that stores the password as a byte array, built from raw bytes
 * or from a colon-separated string. The byte count is checked against the length the subclass
 * passes in, and that length fills {0} in the exception message.
 */
using System;

namespace DeviceLayerInterface
{
    public abstract class AccessLevelPassword
    {
        protected AccessLevelPassword(byte[] password, int passwordLength, string exceptionMessage)
        {
            if (password.Length != passwordLength)
            {
                throw new ArgumentException(string.Format(exceptionMessage, passwordLength));
            }

            PasswordBytes = password;
        }

        protected AccessLevelPassword(string password, int passwordLength, string exceptionMessage)
        {
            // For example, "1:2:255" with length 3 gives bytes 1, 2 and 255. Each part is parsed
            // as a decimal int and then cast to byte, which keeps only its low eight bits.
            var passwordByteStrings = password.Split(':');
            if (passwordByteStrings.Length != passwordLength)
            {
                throw new ArgumentException(string.Format(exceptionMessage, passwordLength));
            }

            var passwordBytes = new byte[passwordLength];

            for (var index = 0; index < passwordLength; index++)
            {
                passwordBytes[index] = (byte)Convert.ToInt32(passwordByteStrings[index]);
            }

            PasswordBytes = passwordBytes;
        }

        public byte[] PasswordBytes { get; private set; }
    }
}
