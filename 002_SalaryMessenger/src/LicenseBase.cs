/*
 * Binds a licence to one machine. The licence key is a Base64 RSA signature kept as text in
 * license.licx. Validate checks that key with an embedded public key against a SHA-1 hash of an
 * identifier from getMachineNum. That identifier comes from the first source that works: a disk
 * serial number, a value from ManagementUtil, a cleaned Win32_DiskDrive PNP device ID, and finally
 * a GUID kept in the registry. Separately, read and Save round-trip the License property through
 * binary serialization to a file the caller names.
 */
using System;

using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SalaryMessenger
{
    public class LicenseBase
    {
        /// <summary>
        /// Program.EnvPath() is concatenated without a separator, so these file names land inside
        /// that folder only if the returned path ends with one.
        /// </summary>
        private string licensePath = Program.EnvPath() + "license.licx";
        private string publicKeyPath = Program.EnvPath() + "license.dat";
        /// <summary>
        /// RSA public key in XML form, loaded by Validate to verify licence signatures.
        /// </summary>
        private string publicKey = "<RSAKeyValue><Modulus>sxL+Pm95YNq7bGrKOlILQS3UCrISvhijHQksRcUGyshPpqyTyHj10RoW7NWpFErt60xxnusc+mp2zlFnmkmXIPy+mZvHydQIYMyyHJhwjXatKnYk8QbmBSCAo8JaQID8nF3kWgT2MHrdL5JeBnKrjY+swoxWZnsW47Zym1MVSsc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        
        public License license { get; set; }

        public LicenseBase()
        {
        }

        /// <summary>
        /// Returns the whole text of license.dat, or an empty string if the file is absent or
        /// reading fails. The reader is closed in finally either way.
        /// </summary>
        public string PublicKey()
        {
            if (!File.Exists(publicKeyPath))
            {
                return "";
            }
            
            StreamReader sr = new StreamReader(publicKeyPath);
            try
            {
                return sr.ReadToEnd();
            }
            catch
            {
                return "";
            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// Returns the stored licence key text. A missing or unreadable file gives an empty string,
        /// which Validate() treats as invalid.
        /// </summary>
        public string getLicense()
        {
            if (!File.Exists(licensePath))
            {
                return "";
            }
            StreamReader sr = new StreamReader(licensePath);
            try
            {
                return sr.ReadToEnd();
            }
            catch
            {
                return "";
            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// Overwrites license.licx with the given key and returns false if writing fails. The
        /// StreamWriter is created before the try, so an error opening the file propagates to the
        /// caller instead of returning false.
        /// </summary>
        public bool saveLicense(string _license)
        {
            StreamWriter sw = new StreamWriter(licensePath);
            try
            {
                sw.Write(_license);
                sw.Flush();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Deserializes a License into the license property and returns it. A missing file yields a
        /// fresh default License instead, and any exception returns null.
        /// </summary>
        public License read(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    license = new License();
                    return license;
                }
                IFormatter formatter = new BinaryFormatter(); ;
                Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                license = (License)formatter.Deserialize(stream);
                stream.Close();
                return license;                
            }
            catch (Exception ex) 
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the current license property with BinaryFormatter, creating or truncating the
        /// file. Any exception gives false.
        /// </summary>
        public bool Save(string fileName)
        {
            try
            {
                IFormatter formatter = new BinaryFormatter();
                Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                formatter.Serialize(stream, license);
                stream.Close();
                return true;
            }
            catch (Exception ex) 
            {
                return false;
            }
        }

        public bool Validate()
        {
            return Validate(getLicense());
        }

        /// <summary>
        /// The key must be a Base64 PKCS#1 v1.5 signature, made with the private key matching
        /// publicKey, over the SHA-1 hash of the ASCII bytes of getMachineNum(). A key issued for
        /// another machine's identifier fails. Null or empty input, bad Base64 or any crypto error
        /// returns false.
        /// </summary>
        public bool Validate(string linceseKey)
        {
            bool returnValue = false;
            if (string.IsNullOrEmpty(linceseKey))
            {
                return returnValue;
            }
            
            try
            {
                using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider())
                {
                    provider.FromXmlString(publicKey);

                    RSAPKCS1SignatureDeformatter RSADeformatter = new RSAPKCS1SignatureDeformatter(provider);
                    // Must agree with the SHA-1 digest computed for predata below, or every
                    // signature fails.
                    RSADeformatter.SetHashAlgorithm("SHA1");
                    // Verify the signature is valid.
                    byte[] signedhash = Convert.FromBase64String(linceseKey);

                    SHA1Managed sha = new SHA1Managed();
                    // Encoding.ASCII turns non-ASCII characters into '?', so identifiers differing
                    // only in such characters hash the same.
                    byte[] predata = sha.ComputeHash(Encoding.ASCII.GetBytes(getMachineNum()));

                    returnValue = RSADeformatter.VerifySignature(predata, signedhash);
                }
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the first non-empty identifier from a chain of sources. Most steps are wrapped
        /// in try blocks, so a failing source falls through to the next.
        /// </summary>
        public string getMachineNum()
        {
            string machineName = "";
            HardDiskInfo sh = null;
            try
            {
                sh = AtapiDevice.GetHddInfo(0);
                if (!string.IsNullOrEmpty(sh.SerialNumber))
                {
                    return sh.SerialNumber;    
                }
            }
            catch
            {
            }

            // Unlike its neighbours, this call has no try, so an exception here leaves the method.
            // When called from Validate, that catch turns it into false.
            machineName = new ManagementUtil().getMainHardDiskPhysicalMedia().Trim();
            if (!string.IsNullOrEmpty(machineName))
            {
                return machineName;
            }


            try
            {
                System.Management.ManagementObjectSearcher managementObjectSearcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
                System.Management.ManagementObjectCollection colDiskDrive = managementObjectSearcher.Get();
                // Only the first disk returned is used, because the loop breaks after one item.
                foreach (System.Management.ManagementObject commonDrive in colDiskDrive)
                {
                    machineName = commonDrive["PNPDeviceID"].ToString().Trim();
                    break;
                }

                // Example: "SCSI\DISK&VEN_ABC&PROD_XYZ\4&1" loses its prefix to become
                // "VEN_ABC&PROD_XYZ\4&1". Taking the Substring from the first '&' then gives
                // "&PROD_XYZ\4&1".
                if (machineName.StartsWith("SCSI\\DISK&"))
                {
                    machineName = machineName.Replace("SCSI\\DISK&", "");
                    if (machineName.IndexOf("&") > 0)
                    {
                        machineName = machineName.Substring(machineName.IndexOf("&"));
                    }
                }
                else if (machineName.StartsWith("IDE\\DISK"))
                {
                    machineName = machineName.Replace("IDE\\DISK", "");
                }

                // Continuing the example, the first '_' is at 5, leaving "_XYZ\4&1". Its next '_'
                // is at 0, so the backslash branch cuts this to "_XYZ", and the final cleanup
                // yields "XYZ".
                if (machineName.IndexOf("_") > 0)
                {
                    int index = machineName.IndexOf("_");
                    machineName = machineName.Substring(index);
                    if (machineName.IndexOf("_") > 0)
                    {
                        int index1 = machineName.IndexOf("_");
                        machineName = machineName.Substring(0, index1).Replace("_", "");
                    }
                    else if (machineName.IndexOf("\\") > 0)
                    {
                        machineName = machineName.Substring(0, machineName.IndexOf("\\"));
                    }
                }

                if (!string.IsNullOrEmpty(machineName))
                {
                    // Strips separators, so a returned identifier here has no backslash,
                    // ampersand, dot or underscore.
                    return machineName.Replace("\\", "").Replace("&", "").Replace(".", "").Replace("_", "");;
                }
            }
            catch
            {
            }

            // Last resort: a GUID is generated but stored as Trkvalue only when the product key
            // has no Trkvalue yet; otherwise the stored value is reused, keeping the identifier
            // stable across runs. If the key cannot be opened or written, the fresh GUID is
            // returned, and a later call gets a different one.
            if (string.IsNullOrEmpty(machineName))
            {
                try
                {
                    machineName = Guid.NewGuid().ToString().Replace("{", "").Replace("{", "");
                    Microsoft.Win32.RegistryKey localMach =
              Microsoft.Win32.Registry.LocalMachine;
                    Microsoft.Win32.RegistryKey software = localMach.OpenSubKey("SOFTWARE", true);
                    Microsoft.Win32.RegistryKey microsoft = software.OpenSubKey("Microsoft", true);
                    Microsoft.Win32.RegistryKey salaryMessenger = microsoft.OpenSubKey(Program.productCode, true);
                    if ((salaryMessenger.GetValue("Trkvalue") == null) || string.IsNullOrEmpty(salaryMessenger.GetValue("Trkvalue").ToString()))
                    {
                        salaryMessenger.SetValue("Trkvalue", machineName);
                    }
                    else
                    {
                        machineName = salaryMessenger.GetValue("Trkvalue").ToString();
                    }
                }
                catch (Exception ex)
                { 
                }
            }

            return machineName;
        }
    } 
}
