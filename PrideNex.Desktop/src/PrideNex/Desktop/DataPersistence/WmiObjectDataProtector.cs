using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.IO;

namespace PrideNex.Desktop.DataPersistence
{
	public class WmiObjectDataProtector : IProtectData
	{
		private const int keySize = 256;
		private const int ivSize = keySize / 16;
		private const int saltSize = keySize / 8;

		private byte[] keyBytes;

		public WmiObjectDataProtector()
		{
			ComputeKeyBytes();
		}

		/// <summary>
		/// Protect data by prefixing it with a random salt, encrypting it, and prepending
		/// the Initialization Vector and the salt to the encrypted data
		/// </summary>
		/// <param name="plainData">The data to encrypt</param>
		/// <returns>A byte array containing the Initialization Vector, the salt, and the encrypted and salted data</returns>
		public byte[] Protect(byte[] plainData)
		{
			if (plainData == null)
				return null;

			byte[] initializationVector;
			byte[] salt;
			byte[] encryptedData;

			// salt with which to prefix the unencrypted data (random bytes, saltSize bytes)
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				salt = new byte[saltSize];
				rng.GetBytes(salt);
			}

			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.KeySize = keySize;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = this.keyBytes;

				initializationVector = aes.IV;

				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					using (MemoryStream ms = new MemoryStream())
					{
						using (CryptoStream encryptStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
						{
							encryptStream.Write(salt, 0, saltSize);
							encryptStream.Write(plainData, 0, plainData.Length);
							encryptStream.FlushFinalBlock();
						}

						encryptedData = ms.ToArray();
					}
				}
			}

			return initializationVector.Concat(salt).Concat(encryptedData).ToArray();
		}

		/// <summary>
		/// Unprotect data by extracting its initialization vector, decrypting the encrypted data,
		/// and removing the salt that was prepended to the data prior to encryption
		/// </summary>
		/// <param name="protectedData">Initialization vector and salt concatentated with the encrypted and salted data to unprotect</param>
		/// <returns>The decrypted and salt-removed value of the protected data</returns>
		public byte[] Unprotect(byte[] protectedData)
		{
			if (protectedData == null)
				return null;

			byte[] initializationVector = new byte[ivSize];
			byte[] encryptedData = new byte[protectedData.Length - ivSize - saltSize];

			Array.Copy(protectedData, 0, initializationVector, 0, ivSize);
			Array.Copy(protectedData, ivSize + saltSize, encryptedData, 0, encryptedData.Length);

			byte[] unencryptedData;

			
			using (Aes aesManaged = Aes.Create())
			{
				aesManaged.Mode = CipherMode.CBC;
				aesManaged.Key = this.keyBytes;
				aesManaged.IV = initializationVector;
				aesManaged.Padding = PaddingMode.PKCS7;

				using (ICryptoTransform decryptor = aesManaged.CreateDecryptor())
				{
					using (MemoryStream inStream = new MemoryStream(encryptedData))
					{
						using (CryptoStream decryptStream = new CryptoStream(inStream, decryptor, CryptoStreamMode.Read))
						{
							using (BinaryReader reader = new BinaryReader(decryptStream))
							{
								byte[] decryptedProtectedData = reader.ReadBytes(encryptedData.Length);

								unencryptedData = new byte[decryptedProtectedData.Length - saltSize];
								Array.Copy(decryptedProtectedData, saltSize, unencryptedData, 0, unencryptedData.Length);
							}
						}
					}
				}
			}

			return unencryptedData;
		}

		private void ComputeKeyBytes()
		{
			string motherBoardId = MotherBoardId();
			string hardDriveId = HardDriveId();

			string systemUniqueId = string.Format("{0}{1}", motherBoardId, hardDriveId);

			using (SHA256 sha = SHA256.Create())
			{
				byte[] systemUniqueIdBytes = System.Text.Encoding.UTF8.GetBytes(systemUniqueId);
				this.keyBytes = sha.ComputeHash(systemUniqueIdBytes);
			}
		}

		private string MotherBoardId()
		{
			string motherBoardId = "";

			using (ManagementClass managementClass = new ManagementClass("Win32_BaseBoard"))
			{
				using (ManagementObjectCollection objects = managementClass.GetInstances())
				{
					using (ManagementObject manObj = objects.OfType<ManagementObject>().First())
					{
						try
						{
							motherBoardId = string.Format("{0}{1}{2}{3}", manObj["Model"], manObj["Manufacturer"], manObj["Name"], manObj["SerialNumber"]);
						}
						catch { }
					}
				}
			}

			return motherBoardId;
		}

		private string HardDriveId()
		{
			string hardDriveId = "";

			using (ManagementClass managementClass = new ManagementClass("Win32_DiskDrive"))
			{
				using (ManagementObjectCollection objects = managementClass.GetInstances())
				{
					using (ManagementObject manObj = objects.OfType<ManagementObject>().OrderBy(d => (d["DeviceID"])).First())
					{
						try
						{
							hardDriveId = string.Format("{0}{1}{2}{3}", manObj["DeviceID"], manObj["Model"], manObj["Manufacturer"], manObj["SerialNumber"]);
						}
						catch { }
					}
				}
			}

			return hardDriveId;
		}
	}
}
