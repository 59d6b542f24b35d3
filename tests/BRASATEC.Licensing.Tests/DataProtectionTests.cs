/*
 * Checks that cached licence data is stored encrypted on disk and can still be read back through
 * the cache, and that the machine-bound protector round-trips data or, on Mono, refuses to be
 * created.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BRASATEC.Desktop.Licensing.Core;
using PrideNex.Desktop.DataPersistence;
using Xunit;
using License = PrideNex.Desktop.Models.License;

namespace BRASATEC.Licensing.Tests
{
    public class DataProtectionTests
    {
        [Fact]
        public void L06_LicenceCacheIsKeptEncrypted()
        {
            // A fresh folder name on each run keeps repeated or parallel runs from reading each
            // other's cache files.
            string folder = "licensing-tests-" + Guid.NewGuid().ToString("N");
            using (var cache = new PersistEncryptedJson(new DpApiDataProtector(), folder))
            {
                try
                {
                    cache.Store("userlicenses", new[] { new License { ProductID = "SIMS", Size = "Standard" } });

                    // Reads the raw file under BasePath; if the product id had been written as
                    // clear text, it would show up in this UTF-8 decoding.
                    Assert.DoesNotContain("SIMS", Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(cache.BasePath, "userlicenses"))));
                    Assert.Equal("SIMS", cache.Retrieve<License[]>("userlicenses").Single().ProductID);
                }
                finally
                {
                    // BasePath is the directory the cache writes into, as the file read above
                    // shows; it is removed recursively even when an assertion fails.
                    Directory.Delete(cache.BasePath, true);
                }
            }
        }

        [Fact]
        public void L15_DataIsProtectedUnderAKeyOfThisMachine()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono has no WMI: the board and disk ids the key is made from cannot be read.
                Assert.Throws<NotImplementedException>(() => new WmiObjectDataProtector());
                return;
            }

            byte[] plain = Encoding.UTF8.GetBytes("licence cache");
            byte[] protectedData = new WmiObjectDataProtector().Protect(plain);

            // Compares the protected bytes from offset 48 onward, over the input's length; equal
            // bytes there would mean the text was copied through unchanged.
            Assert.NotEqual(plain, protectedData.Skip(48).Take(plain.Length));
            // A new instance must unprotect the data, which works only if the key does not depend
            // on the instance that protected it.
            Assert.Equal(plain, new WmiObjectDataProtector().Unprotect(protectedData));
        }
    }
}
