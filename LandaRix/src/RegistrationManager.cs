using System;
using Microsoft.Win32;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace LandaRix
{
    public class RegistrationManager
    {
        /// <summary>
        /// Selects the registry hive passed to CreateSubKey; every caller here uses LocalMachine.
        /// </summary>
        public enum eRegkeyRoot : int { LocalMachine, CurrentUser };
        private const string HkeyLocalMachine = "HKEY_LOCAL_MACHINE";
        private const string edKey = "ed";      // expired date (MSN) matched to ticks key
        private const string msnKey = "msn";    //serial number key
        private const string mrkKey = "mrk";    //registration key
        private const string expiredKey = "es"; // key when it is expired, ver + day
        private const string lastDateKey = "ld";// last validation date, ticks, may tamper
        private const int MAGIC_VALUE = 0xfd;

        private string targetSubKey;
        private RegistryKey appSubKey;
        private string fakeSubKey = "DirectPlay";

        // use these key position to confuse hacker
        // between get 2 positions together
        int[] keyPos = { 0, 7, 15, 8, 11, 2, 4, 9, 12 };

        
        /// <summary>
        /// Constructor
        /// </summary>
        public RegistrationManager()
        {
            // Base path under the chosen hive; fakeSubKey is opened or created beneath it.
            targetSubKey = "SOFTWARE";
            targetSubKey += "\\Microsoft";

        }

        public bool RegisterRentelinLabel()
        {
            try
            {
                // Writing under HKEY_LOCAL_MACHINE needs write access; any failure here throws and
                // is caught below, which shows the warning and returns false.
                appSubKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);

                // Only when both the expiry date and the serial are absent is this a first run,
                // which creates the trial values.
                if (appSubKey.GetValue(edKey) == null
                        && appSubKey.GetValue(msnKey) == null)
                {
                    // first time running, generate serial number for evaluation
                    return GenerateSerialNum(appSubKey);
                }
                else if (!HasValidKey())
                {
                    if (HasExpired())
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Settings.Default.MsgRegistration,
                                Properties.Settings.Default.AppTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

        }

        /// <summary>
        /// Only a key stored by ActivateKey can match. GenerateSerialNum stores 40 hex digits,
        /// while DecodeSerialKey returns 24, so this stays false during the trial.
        /// </summary>
        public bool HasValidKey()
        {
            RegistryKey regKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);

            string key = (string)regKey.GetValue(mrkKey);
            if (key != DecodeSerialKey(GetSerialNum()))
                return false;
            else
                return true;
        }

        public string GetRegistrationKey()
        {
            RegistryKey regKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);
            string key = (string)regKey.GetValue(mrkKey);

            return key;
        }

        // return false if the key does not meet requirement
        public bool ActivateKey(string key)
        {
            // The key is trimmed before comparing, so surrounding whitespace typed by the user is
            // accepted.
            key = key.Trim();

            // key validation
            if (DecodeSerialKey(GetSerialNum()) != key)
                return false;

            RegistryKey regKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);

            regKey.SetValue(mrkKey, key, RegistryValueKind.String);

            return true;
        }

        public string GetSerialNum()
        {
            RegistryKey regKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);

            // The serial is reported only while the expiry date is present, so a missing "ed"
            // makes later decoding return null.
            if (regKey.GetValue(edKey) == null)
                return null;
            else
                return (string)regKey.GetValue(msnKey);
        }

        // return true if the hex dump of serial is a valid serial
        public bool ValidSerial(string serial)
        {
            return ValidSerial(HexStringToCharArray(serial));
        }

        /// <summary>
        /// Expects the 20-char serial, where index 19 holds the check char. For example, a sum of
        /// 506 gives 506 % 253 = 0, so index 19 must be (char)253, never 0.
        /// </summary>
        public bool ValidSerial(char[] chArray)
        {
            long sum = 0;

            //encrypt some values to position
            for (int i = 0; i < keyPos.Length; i++)
            {
                if (keyPos[i] >= chArray.Length)
                    return false;
                else
                    sum += chArray[keyPos[i]];

            }

            // translate the result to the last character
            char ch = System.Convert.ToChar(sum % MAGIC_VALUE);
            if (ch == 0)
                return (chArray[19] == System.Convert.ToChar(MAGIC_VALUE));
            else
                return (chArray[19] == ch);
        }

        public DateTime GetExpiredDate()
        {
            RegistryKey regKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);
            string strVal = (string)regKey.GetValue(edKey);
            // Throws when "ed" is missing, because long.Parse gets null.
            long ticks = long.Parse(strVal);
            DateTime expiredTime = new DateTime(ticks);
            return expiredTime;

        }
        
        /// <summary>
        /// Any missing or unparsable value throws, and the catch treats that as expired.
        /// </summary>
        public bool HasExpired()
        {
            try
            {
                RegistryKey regKey = CreateSubKey(targetSubKey, fakeSubKey, eRegkeyRoot.LocalMachine);

                // GenerateSerialNum stores Major + MAGIC_VALUE. A different runtime major version,
                // or the 0x7e marker written on expiry, makes this differ, so expiry is sticky.
                int ver = int.Parse((string)regKey.GetValue(expiredKey));
                ver -= Environment.Version.Major;
                if (ver != MAGIC_VALUE)
                    return true;

                // check last validation date to see if user manipulate time
                string strVal = (string)regKey.GetValue(lastDateKey);
                long ticks = long.Parse(strVal);
                DateTime lastValidation = new DateTime(ticks);
                // A last-check time later than now is treated as the clock being set back.
                if (lastValidation > DateTime.Now)
                    return true;

                strVal = (string)regKey.GetValue(edKey);
                ticks = long.Parse(strVal);
                DateTime expiredTime = new DateTime(ticks);
                DateTime now = DateTime.Now;
                if (now > expiredTime)
                {
                    ver = Environment.Version.Major + 0x7e;
                    regKey.SetValue(expiredKey, ver.ToString());
                    return true;
                }
                else
                {
                    // Moving the last-check time forward on each passing check lets a rollback be
                    // noticed next time.
                    regKey.SetValue(lastDateKey, DateTime.Now.Ticks.ToString());
                    return false;
                }
            }
            catch (Exception)
            {
                return true;
            }
        }

        public string DecodeSerialKey(string serial)
        {
            // 40 hex digits give the 20 chars needed, since keyPos reaches index 15 and the first
            // loop also reads index 16.
            if (serial == null || serial.Length < 40)
                return null;

            // convert string to number
            char[] numArray = HexStringToCharArray(serial);

            //Decode hex dump of serial key, the process is reversed encryption
            char[] keyArray = new char[12];  // 12-byte key code
            int i = 0;

            // get first array value to begin from keyPos
            for (i = 0; i < keyPos.Length; i++)
            {
                // keyPos has 9 entries, so this fills only slots 0 to 8 of the 12.
                keyArray[i] = numArray[keyPos[i]];
                keyArray[i] ^= numArray[keyPos[i] + 1];
            }

            i = 0;

            // revert key with serial number to get source key
            foreach (char num in numArray)
            {
                // The index wraps over the 12 slots, so the 20 serial chars fold in with slots 0
                // to 7 taking two each.
                if (keyArray[i] == 0)
                    keyArray[i] = num;
                else
                    keyArray[i] ^= num;
                // This can push a char above 255; CharArrayToHexString keeps only the low byte.
                keyArray[i] += num;

                i++;
                if (i >= keyArray.Length)
                    i = 0;
            }

            // add serial value to get origin array
            for (i = 0; i < keyPos.Length; i++)
            {
                keyArray[i] ^= numArray[keyPos[i]];
            }

            return CharArrayToHexString(keyArray);
        }

        // generate a valid hex key with the desired last byte
        private void MakeSerialValid(char[] serial)
        {
            long sum = 0;

            //encrypt some values to position
            for (int i = 0; i < keyPos.Length; i++)
            {
                // Index 19 is not in keyPos, so writing it below does not change this sum.
                sum += serial[keyPos[i]];
            }

            // adjust it to be valid
            if (sum % MAGIC_VALUE == 0)
                serial[19] = System.Convert.ToChar(MAGIC_VALUE);
            else
                serial[19] = System.Convert.ToChar(sum % MAGIC_VALUE);
        }

        // FUNCTION: generate serial number for limite use time
        private bool GenerateSerialNum(RegistryKey regKey)
        {
            DateTime ct = DateTime.Now;
            long ticks = ct.Ticks;

            char[] cArray = new char[20];  // Serial number
            int i, startPos;

            // The pool must start zeroed, because Encrypt copies into zero slots and XORs into
            // others.
            for (i = 0; i < cArray.Length; i++)
                cArray[i] = '\0';
            // first parameter is the starting memory location, 
            // second parameter is the source of key encryption
            startPos = Encrypt(cArray, SystemInformation.ComputerName, 0);
            startPos = Encrypt(cArray, SystemInformation.UserName, startPos);
            // TickCount and the current ticks differ per run, so the serial cannot be reproduced
            // later.
            startPos = Encrypt(cArray, Environment.TickCount.ToString(), startPos);
            startPos = Encrypt(cArray, Environment.OSVersion.ToString(), startPos);
            startPos = Encrypt(cArray, ticks.ToString(), startPos);
            string[] driveSizes = GetDiskTotalSpace();
            // The order of the fixed drives from DriveInfo.GetDrives feeds the result.
            foreach (string str in driveSizes)
            {
                startPos = Encrypt(cArray, str, startPos);
            }

            TimeSpan ts = new TimeSpan(31, 0, 0, 0);
            DateTime expired = DateTime.Now.Add(ts);
            regKey.SetValue(edKey, expired.Ticks.ToString(),
                                        RegistryValueKind.String);

            // This must run after all mixing and before the serial is saved, so the stored serial
            // passes ValidSerial.
            MakeSerialValid(cArray);

            string strVal = CharArrayToHexString(cArray);
            regKey.SetValue(msnKey, strVal, RegistryValueKind.String);

            // encrypt the key to create a new and original key, then save it as registered key
            Encrypt(cArray, strVal, 0);
            regKey.SetValue(mrkKey, CharArrayToHexString(cArray), RegistryValueKind.String);
            int ver = Environment.Version.Major + MAGIC_VALUE;
            regKey.SetValue(expiredKey, ver.ToString());
            regKey.SetValue(lastDateKey, DateTime.Now.Ticks.ToString());

            return true;
        }

        private char[] HexStringToCharArray(string hex)
        {
            // An odd-length string drops its last digit. Each pair gives 0 to 255; for example,
            // "1F" gives 31.
            char[] charArr = new char[hex.Length / 2];

            // convert hex string to number
            for (int i = 0, j = 0; i < hex.Length - 1 && j < charArr.Length; i += 2)
            {
                int num = System.Convert.ToInt32(hex.Substring(i, 1), 16) * 16;
                num += System.Convert.ToInt32(hex.Substring(i + 1, 1), 16);
                charArr[j++] = System.Convert.ToChar(num);
            }

            return charArr;
        }

        private string CharArrayToHexString(char[] array)
        {
            string hexStr = "";

            for (int i = 0; i < array.Length; i++)
            {
                // Each char is cut to its low byte, so 20 chars give 40 digits.
                hexStr += string.Format("{0:X2}", (byte)array[i]);
            }
            return hexStr;
        }

        // Encrypt data with key, then put it in the pool. Start position is start
        private int Encrypt(char[] input, string key, int startIndex)
        {
            char[] chars = key.ToCharArray();

            for (int i = 0; i < chars.Length; i++, startIndex++)
            {
                // The index wraps to 0 at the end of the pool, and also when a -1 comes back from
                // an empty key.
                if (startIndex < 0 || startIndex >= input.Length)
                    startIndex = 0;

                // encrypt it with all keys
                // example: input = 2, key = 0, it becomes 2, input = 2, key = 2, it becomes 0
                // repeatable, good for encryption/descryption
                if (input[startIndex] == 0)
                    input[startIndex] = chars[i];
                else
                    input[startIndex] ^= chars[i];
            }
            // The next call starts on this same slot, so consecutive sources overlap by one char.
            return startIndex - 1;  // return last characater index
        }

        private RegistryKey CreateSubKey(string targetKey, string newSubKey,
                                         eRegkeyRoot startRoot)
        {
            RegistryKey mainKey;
            if (startRoot == eRegkeyRoot.LocalMachine)
                mainKey = Registry.LocalMachine.OpenSubKey(targetKey, true);
            else
                mainKey = Registry.CurrentUser.OpenSubKey(targetKey, true);

            // find the key
            if (mainKey == null)
                throw new Exception("");

            // An existing key is reused; otherwise it is created with read-write access.
            RegistryKey appKey = mainKey.OpenSubKey(newSubKey, true);

            // found it, return
            if (appKey != null)
                return appKey;

            // create it, with write permission
            appKey = mainKey.CreateSubKey(newSubKey,
                                          RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (appKey == null)
                throw new Exception("");
            return appKey;
        }

        private string[] GetDiskTotalSpace()
        {
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            ArrayList list = new ArrayList();
            foreach (DriveInfo d in allDrives)
            {
                if (d.DriveType == DriveType.Fixed)
                {
                    // The label is joined with the size and no separator.
                    string str = (string)(d.VolumeLabel +
                                                        d.TotalSize.ToString());
                    list.Add(str);
                }
            }

            string[] concatStr = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
                concatStr[i] = (string)list[i];
            return concatStr;
        }
    }
}
