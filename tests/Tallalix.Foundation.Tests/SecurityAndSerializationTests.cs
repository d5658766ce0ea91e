/*
 * Round-trips a sample customer through the binary, XML and JSON helpers of Serialize, and strings
 * and bytes through SymmetricEncryption with several algorithms. Each format writes the same
 * object and reads it back, and AssertSample compares it field by field. The encryption tests
 * check that a fresh instance with the same key and vector decrypts what another instance wrote
 * and that wrong keys fail. They also check that generated keys and vectors stay within fixed
 * lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Tallalix.Foundation.Security;
using Tallalix.Foundation.Serialization;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// DataContract and DataMember mark the three properties that the XML and JSON serializers
    /// write and read.
    /// </summary>
    [DataContract]
    public class Customer
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Orders { get; set; }

        [DataMember]
        public DateTime Since { get; set; }
    }

    public class SecurityAndSerializationTests
    {
        /// <summary>
        /// Since is created as UTC, giving AssertSample a fixed reference whatever the machine's
        /// time zone.
        /// </summary>
        private static readonly Customer Sample = new Customer { Name = "Anna Müller", Orders = 3, Since = new DateTime(2020, 5, 17, 8, 30, 0, DateTimeKind.Utc) };

        private static void AssertSample(Customer customer)
        {
            Assert.Equal(Sample.Name, customer.Name);
            Assert.Equal(Sample.Orders, customer.Orders);
            // A deserialized DateTime may come back as local time, so converting to UTC before
            // comparing makes the check independent of the returned kind.
            Assert.Equal(Sample.Since, customer.Since.ToUniversalTime());
        }

        [Fact]
        public void SerializesBinaryXmlAndJsonEachWay()
        {
            AssertSample(Serialize.FromBinary<Customer>(Serialize.ToBinary(Sample)));
            AssertSample(Serialize.FromXmlString<Customer>(Serialize.ToXmlString(Sample)));
            AssertSample(Serialize.FromJsonString<Customer>(Serialize.ToJsonString(Sample)));

            Dictionary<DateTime, string> dict = new Dictionary<DateTime, string> { { new DateTime(2024, 3, 15, 12, 0, 0, DateTimeKind.Utc), "noon" } };
            // The binary round trip keeps the dictionary key unchanged, so the original key finds
            // the entry.
            Assert.Equal("noon", Serialize.FromBinary<Dictionary<DateTime, string>>(Serialize.ToBinary(dict))[dict.Keys.Single()]);
            Dictionary<DateTime, string> fromJson = Serialize.FromJsonString<Dictionary<DateTime, string>>(Serialize.ToJsonString(dict));
            // After JSON the key comes back as local time. DateTime equality compares ticks and
            // ignores Kind, so the lookup key has to be shifted to local time as well.
            Assert.Equal("noon", fromJson[dict.Keys.Single().ToLocalTime()]);
        }

        [Theory]
        [InlineData(SymmetricEncryption.SymmProvEnum.DES, "abc", 8)]
        [InlineData(SymmetricEncryption.SymmProvEnum.RC2, "abcdefgh", 8)]
        [InlineData(SymmetricEncryption.SymmProvEnum.Rijndael, "0123456789abcdef", 16)]
        public void EncryptsAndDecryptsWithEachProvider(SymmetricEncryption.SymmProvEnum provider, string vector, int keyLength)
        {
            SymmetricEncryption crypto = new SymmetricEncryption(provider);
            const string text = "Zwölf Boxkämpfer jagen Viktor quer über den großen Sylter Deich";

            string encrypted = crypto.EncryptString(text, "secret");
            Assert.NotEqual(text, encrypted);
            Assert.Equal(text, crypto.DecryptString(encrypted, "secret"));
            // A new instance of the same provider decrypts the text, so nothing random kept by the
            // first instance is needed.
            Assert.Equal(text, new SymmetricEncryption(provider).DecryptString(encrypted, "secret"));

            string withVector = crypto.EncryptString(text, "secret", vector);
            // Passing an explicit vector changes the ciphertext compared with the two-argument
            // call.
            Assert.NotEqual(encrypted, withVector);
            Assert.Equal(text, new SymmetricEncryption(provider).DecryptString(withVector, "secret", vector));
            // A wrong key fails during decryption, and ThrowsAny also accepts exceptions derived
            // from CryptographicException.
            Assert.ThrowsAny<CryptographicException>(() => crypto.DecryptString(withVector, "wrong", vector));

            // GenerateKey returns a string, and its ASCII bytes serve directly as the raw key.
            byte[] key = Encoding.ASCII.GetBytes(crypto.GenerateKey(keyLength));
            byte[] data = { 1, 2, 3, 4, 5, 250 };
            SymmetricEncryption.EncryptData sealedData = crypto.Encrypt(data, key, new byte[0]);
            // The EncryptData buffer can be longer than the cipher, so only the first Length bytes
            // are copied before decrypting.
            byte[] cipher = new byte[sealedData.Length];
            Array.Copy(sealedData.Data, cipher, sealedData.Length);
            Assert.Equal(data, crypto.Decrypt(cipher, key, new byte[0]));
        }

        [Fact]
        public void EncryptStringDoubleRoundTripsThroughTheTimeKey()
        {
            SymmetricEncryption crypto = new SymmetricEncryption(SymmetricEncryption.SymmProvEnum.Rijndael);
            // The time argument is never given to DecryptStringDouble, yet a fresh instance still
            // decrypts. So apart from the outer key, everything needed travels inside the returned
            // string.
            string encrypted = crypto.EncryptStringDouble("payload", "outer key", new DateTime(2024, 3, 15, 10, 20, 30));

            Assert.Equal("payload", new SymmetricEncryption(SymmetricEncryption.SymmProvEnum.Rijndael).DecryptStringDouble(encrypted, "outer key"));
            Assert.ThrowsAny<CryptographicException>(() => crypto.DecryptStringDouble(encrypted, "wrong key"));
            // Input that is not Base64 fails with FormatException before any decryption takes
            // place.
            Assert.Throws<FormatException>(() => crypto.DecryptStringDouble("not base64!", "outer key"));
        }

        [Fact]
        public void GeneratedKeysAndVectorsKeepTheirBounds()
        {
            // The constructor also accepts an algorithm instance directly instead of the enum.
            SymmetricEncryption crypto = new SymmetricEncryption(new RijndaelManaged());
            // Requested key lengths are clamped: -5 gives 1 character, 100 gives 32 and 16 stays
            // 16. The generated vector has 16 characters.
            Assert.Equal(1, crypto.GenerateKey(-5).Length);
            Assert.Equal(32, crypto.GenerateKey(100).Length);
            Assert.Equal(16, crypto.GenerateKey(16).Length);
            Assert.Equal(16, crypto.GenerateIV().Length);

            string key = crypto.GenerateKey(32);
            string vector = crypto.GenerateIV();
            // A generated key and vector work together for a full string round trip.
            Assert.Equal("data", crypto.DecryptString(crypto.EncryptString("data", key, vector), key, vector));
            // A key longer than the provider takes is refused (Mono throws ArgumentException, .NET CryptographicException).
            Assert.ThrowsAny<Exception>(() => new SymmetricEncryption(SymmetricEncryption.SymmProvEnum.DES).EncryptString("data", "longer than eight"));
        }
    }
}
