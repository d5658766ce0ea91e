using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Tallalix.Foundation.Utility;
using Tallalix.Foundation.Serialization;

namespace Tallalix.Foundation.Security
{
    public class SymmetricEncryption
    {
        public enum SymmProvEnum : int
        {
            DES,
            RC2,
            Rijndael,
        }
        
        private SymmetricAlgorithm mobjCryptoService;

        /// <summary>
        /// Initialize the Crypto Service Provider.
        /// </summary>
        /// <param name="netSelected">
        /// The provider to use to generate the key.
        /// </param>
        public SymmetricEncryption(SymmetricEncryption.SymmProvEnum netSelected)
        {
            switch (netSelected)
            {
                case SymmProvEnum.DES:
                    mobjCryptoService = new DESCryptoServiceProvider();
                    break;
                case SymmProvEnum.RC2:
                    mobjCryptoService = new RC2CryptoServiceProvider();
                    break;
                case SymmProvEnum.Rijndael:
                    //has a special feature that key lengths can be 128, 192 or 256 bits.
                    mobjCryptoService = new RijndaelManaged();
                    break;
            }
        }            

        /// <summary>
        /// Initialize with the chosen SymmetricAlgorithm
        /// </summary>
        /// <param name="ServiceProvider">SymmetricAlgorithm provider</param>
        public SymmetricEncryption(SymmetricAlgorithm ServiceProvider)
        {
            mobjCryptoService = ServiceProvider;
        }
        
        /// <summary>
        /// Erzeugt das Salt für die Verschlüsselung.
        /// </summary>
        /// <param name="length">Länge des Salt.</param>
        public string GenerateKey(int length)
        {
            if (length < 0)
                length = 1;
            if (length > 32)
                length = 32;
            return Helper.GenerateRandomString(length, true);
        }

        /// <summary>
        /// Erzeugt den Intialisierungsvektor.
        /// </summary>
        public string GenerateIV()
        {
            return Helper.GenerateRandomString(16, false);
        }
        
        /// <summary>
        /// Encrypt the given byte[] using the Salt - and IV - Strings.
        /// </summary>
        /// <param name="source">byte[] to be encrypted.</param>
        /// <param name="salt">Salt-Data.</param>
        /// <param name="vector">Initialisierungsvektor; leer, dann steht der Vektor des Providers vor den Daten.</param>
        /// <returns>Return the encrypted byte[].</returns>
        public EncryptData Encrypt(byte[] source, byte[] salt, byte[] vector)
        {
            byte[] outBytes;
            int length = 0;

            // Create a MemoryStream to accept the encrypted bytes
            MemoryStream mStream = new MemoryStream();

            // Set the secret key for the cryptoservice
            mobjCryptoService.Key = salt;

            // Set the IV for encryption. Without a given vector the provider's IV is written in
            // front of the data, so that any instance can decrypt it.
            if(vector.Length > 0)
                mobjCryptoService.IV = vector;
            else
                mStream.Write(mobjCryptoService.IV, 0, mobjCryptoService.IV.Length);
           
            // symmetric crypto transform object
            //Create a symmetric encryptor from the key we set the key byte array
            ICryptoTransform cryptoTransform = mobjCryptoService.CreateEncryptor();
            
            // setup the stream and tell it what we want to do
            CryptoStream cStream = new CryptoStream(
                mStream,
                cryptoTransform,
                CryptoStreamMode.Write);

            // Write the contents of the encrypted stream to the MemoryStream
            // using the encryption methodology we set up earlier
            cStream.Write(source, 0, source.Length);
            cStream.FlushFinalBlock();

            outBytes = mStream.GetBuffer();
            length = (int)mStream.Length;

            // Close the cryptostream and memory stream
            cStream.Close();
            cStream.Dispose();
            cryptoTransform.Dispose();
            mStream.Close();
            mStream.Dispose();

            return new EncryptData() { Data = outBytes, Length = length };
        }



        /// <summary>
        /// Encrypt the given string using the Salt - and IV - Strings.
        /// </summary>
        /// <param name="source">string to be encrypted.</param>
        /// <param name="key">Salt-String.</param>
        /// <param name="vector">Initialisierungsvektor als String.</param>
        /// <returns>Return the encrypted string.</returns>
        public string EncryptString(string source, string key, string vector)
        {
            byte[] bytesBuff = Encoding.UTF8.GetBytes(source);
            byte[] saltBuff = GetLegalKey(key);
            byte[] ivBuff = !(vector.IsNullOrTrimmedEmpty()) ? GetLegalKey(vector) : new byte[] { };
        
            // encrypt
        
            EncryptData data = this.Encrypt(bytesBuff, saltBuff, ivBuff);
            return Convert.ToBase64String(data.Data, 0, data.Length);
        }
        
        /// <summary>
        /// Encrypt the given string using the Salt - String.
        /// </summary>
        /// <param name="source">string to be encrypted.</param>
        /// <param name="key">Salt-String.</param>
        /// <returns>Return the encrypted string.</returns>
        public string EncryptString(string source, string key)
        {
            return EncryptString(source, key, null);
        }
        
        /// <summary>
        /// Decrypt the given byte[] using the Salt - and IV - Strings.
        /// </summary>
        /// <param name="source">byte[] to be decrypted.</param>
        /// <param name="salt">Salt-Data.</param>
        /// <param name="vector">Initialisierungsvektor; leer, dann wird er vor den Daten gelesen.</param>
        /// <returns>Return a byte[].</returns>
        public byte[] Decrypt(byte[] source, byte[] salt, byte[] vector)
        {
        
            List<byte> lstReturnValue = new List<byte>();
        
            // Create a new MemoryStream using the passed
            // array of encrypted data
            MemoryStream stream = new MemoryStream(source, 0, source.Length);
        
            // Set the private key
            this.mobjCryptoService.Key = salt;
            // Set the private iv, or read it from the front of the data
            if (vector.Length > 0)
                this.mobjCryptoService.IV = vector;
            else
            {
                byte[] iv = new byte[this.mobjCryptoService.BlockSize / 8];
                stream.Read(iv, 0, iv.Length);
                this.mobjCryptoService.IV = iv;
            }
            
            try
            {
                ICryptoTransform cryptotransform = this.mobjCryptoService.CreateDecryptor();

                CryptoStream cs = new CryptoStream(stream, cryptotransform, CryptoStreamMode.Read);

                int data = 0;
                while ((data = cs.ReadByte()) > -1)
                {
                    lstReturnValue.Add((byte)data);

                }
                cs.Close();
                cs.Dispose();    
                cryptotransform.Dispose();
            }
            catch(Exception)
            {
                // A wrong key or vector or damaged data is reported, not returned as plain text.
                stream.Close();
                throw;
            }

            // Close the streams
            stream.Close();
           
            stream.Dispose();
            
            return lstReturnValue.ToArray();
        }
        
        /// <summary>
        /// Decrypt the given byte[] using the Salt - and IV - Strings.
        /// </summary>
        /// <param name="source">byte[] to be decrypted.</param>
        /// <param name="key">Salt-String.</param>
        /// <param name="vector">Initialisierungsvektor als String.</param>
        /// <returns>Return the decrypted string.</returns>
        public string DecryptString(string source, string key, string vector)
        {
        
        // convert from Base64 to binary
        byte[] bytesBuff = Convert.FromBase64String(source);
        byte[] saltBuff = GetLegalKey(key);
        byte[] vectorBuff = !(vector.IsNullOrTrimmedEmpty()) ? GetLegalKey(vector) : new byte[] { };
        
        byte[] Decrypted = this.Decrypt(bytesBuff, saltBuff, vectorBuff);
            
        // convert into a string and return it
        return Encoding.UTF8.GetString(Decrypted);
        }
        
        
        /// <summary>
        /// Decrypt the given byte[] using the Salt - String.
        /// </summary>
        /// <param name="source">byte[] to be decrypted.</param>
        /// <param name="key">Salt-String.</param>
        /// <returns>Return the decrypted string.</returns>
        public string DecryptString(string source, string key)
        {
            return DecryptString(source, key, null);
        }

        public string EncryptStringDouble(string source, string key, DateTime timeKey)
        {
            string encryptedSource = EncryptString(source, timeKey.ToString());

            var dict = new Dictionary<DateTime, string>();
            dict.Add(timeKey, encryptedSource);

            string serializedDict = Serialize.ToJsonString(dict);

            serializedDict = Convert.ToBase64String(serializedDict.ToByteArray());

            return EncryptString(serializedDict, key);
        }

        public string DecryptStringDouble(string source, string key)
        {
            string result;
            try
            {
                result = DecryptString(source, key);

                result = Convert.FromBase64String(result).ToAsciiString();
                
                Dictionary<DateTime, string> dict = Serialize.FromJsonString<Dictionary<DateTime, string>>(result);


                if (dict != null && dict.Count > 0)
                {
                    KeyValuePair<DateTime, string> keyValuePair = dict.First();

                    result = DecryptString(keyValuePair.Value, keyValuePair.Key.ToString());
                }
                else
                {
                    return result = source;
                }

            }
            catch(Exception)
            {
                // A wrong key or a damaged payload is reported, not returned as the decrypted text.
                throw;
            }

            return result;
        }
        
        /// <summary>
        /// Return a key for the given secret.
        /// </summary>
        /// <param name="key">secret key.</param>
        /// <returns>Byte[].</returns>
        private byte[] GetLegalKey(string key)
        {
            string sTemp;
                
            if (this.mobjCryptoService.LegalKeySizes.Length > 0)
            {
                int keySize;
                
                keySize = this.mobjCryptoService.LegalKeySizes[0].MinSize;

                while (key.Length * 8 > keySize && keySize < mobjCryptoService.LegalKeySizes[0].MaxSize)
                {
                    keySize += mobjCryptoService.LegalKeySizes[0].SkipSize;
                }
                sTemp = key.PadRight(keySize/8, ' ');
            }
            else
                sTemp = key;
        
            // convert the secret key to byte array
            return Encoding.ASCII.GetBytes(sTemp);
        }

        public class EncryptData
        {
            public byte[] Data { get; set; }
            public int Length { get; set; }
                    
        }
    }

}
