using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SalaryMessenger
{
    public class HardDiskInfo
    {
        public string SerialNumber { get; set; }
    }

    /// <summary>
    /// Reads a disk's serial number from its IDENTIFY data through the Windows device API.
    /// </summary>
    public class AtapiDevice
    {
        const uint GENERIC_READ = 0x80000000;
        const uint GENERIC_WRITE = 0x40000000;
        const uint FILE_SHARE_READ_WRITE = 3;
        const uint OPEN_EXISTING = 3;
        const uint DFP_RECEIVE_DRIVE_DATA = 0x0007C088;
        const byte IDE_ATA_IDENTIFY = 0xEC;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool DeviceIoControl(IntPtr device, uint code, byte[] input, int inputSize, byte[] output, int outputSize, out int returned, IntPtr overlapped);

        [DllImport("kernel32.dll")]
        static extern bool CloseHandle(IntPtr handle);

        public static HardDiskInfo GetHddInfo(byte driveIndex)
        {
            IntPtr device = CreateFile(@"\\.\PhysicalDrive" + driveIndex, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            if (device == new IntPtr(-1))
            {
                throw new Exception("Cannot open physical drive " + driveIndex);
            }
            try
            {
                // SENDCMDINPARAMS: buffer size, IDE registers (one sector, drive/head, IDENTIFY), drive number.
                byte[] input = new byte[33];
                BitConverter.GetBytes(512).CopyTo(input, 0);
                input[5] = 1;
                input[6] = 1;
                input[9] = (byte)(0xA0 | ((driveIndex & 1) << 4));
                input[10] = IDE_ATA_IDENTIFY;
                input[12] = driveIndex;
                // SENDCMDOUTPARAMS: buffer size and driver status (16 bytes), then the IDENTIFY sector.
                byte[] output = new byte[16 + 512];
                int returned;
                if (!DeviceIoControl(device, DFP_RECEIVE_DRIVE_DATA, input, input.Length, output, output.Length, out returned, IntPtr.Zero))
                {
                    throw new Exception("IDENTIFY failed on physical drive " + driveIndex);
                }
                // The serial number is words 10 to 19 of the sector, the two bytes of each word swapped.
                StringBuilder serial = new StringBuilder();
                for (int i = 16 + 20; i < 16 + 40; i += 2)
                {
                    serial.Append((char)output[i + 1]).Append((char)output[i]);
                }
                HardDiskInfo info = new HardDiskInfo();
                info.SerialNumber = serial.ToString().Trim();
                return info;
            }
            finally
            {
                CloseHandle(device);
            }
        }
    }
}
