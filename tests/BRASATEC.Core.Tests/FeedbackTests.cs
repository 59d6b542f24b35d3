/*
 * Tests for the feedback file and for licence key checking. One test builds a feedback XML file at
 * a random temp path through the Feedback calls, loads it as plain XML to find each value at its
 * path, then encrypts it and checks that the readable nodes are gone. The other expects key
 * validation to throw.
 */
using System.IO;
using System.Xml;
using CyviVex;
using Validation;
using Xunit;

namespace BRASATEC.Core.Tests
{
    public class FeedbackTests
    {
        [Fact]
        public void L10_FeedbackFileIsCreatedFilledAndEncrypted()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try
            {
                var feedback = new Feedback(file);
                feedback.CreateFeedbackFile();
                feedback.AddWrapperInformation("WrapperVersion", "1.2");
                feedback.AddScreenResolutionNode("1920x1080");
                // The installer nodes added after this save are still found in the file below, so
                // those two calls reach the file without another SaveFeedbackFile.
                feedback.SaveFeedbackFile();
                feedback.AddInstallerInformation("{GUID-1}");
                feedback.AddInstallerElement("{GUID-1}", "Version", "3.0");

                var plain = new XmlDocument();
                plain.Load(file);
                Assert.Equal("1.2", plain.SelectSingleNode("/FeedbackRoot/WrapperInformation/WrapperVersion").InnerText);
                // Only this lookup uses ?., so a missing node makes the assert fail rather than
                // throw NullReferenceException.
                Assert.Equal("1920x1080", plain.SelectSingleNode("/FeedbackRoot/MachineInformation/ScreenResolution")?.InnerText);
                Assert.Equal("3.0", plain.SelectSingleNode("/FeedbackRoot/Installers/Installer[ProductCode='{GUID-1}']/Version").InnerText);

                feedback.Encrypt();
                var encrypted = new XmlDocument();
                encrypted.Load(file);
                Assert.Null(encrypted.SelectSingleNode("//WrapperInformation"));
                // After Encrypt the whole root is replaced by an EncryptedData element.
                Assert.Equal("EncryptedData", encrypted.DocumentElement.LocalName);
            }
            finally
            {
                // Runs even when an assert fails, so the temp file never stays behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void L11_KeyValidationRefusesWithoutTheLicenceLibrary()
        {
            // ValidateKey is expected to throw FileNotFoundException here rather than return a
            // result.
            Assert.Throws<FileNotFoundException>(() => LicenseValidation.ValidateKey("AB12-3456-7890"));
        }
    }
}
