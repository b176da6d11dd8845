/*
 * Reads the machine's network adapter hardware addresses and the current user name, writes a
 * 250-byte binary license file, and validates such a file. The file holds at fixed offsets a
 * NUL-terminated licensee name, a 16-character key, a 12-character MAC string, a 3-digit product
 * ID, a version and an activation stamp, with an XOR check byte at offset 136. readLicFileMac
 * checks the size, the check byte, the product ID and the MAC in that order, then splits the key
 * into four 4-character groups and passes them to the four MacValidateSet methods. Each of those
 * returns 0 on a pass and 1 on a mismatch or on any exception. The product ID and MAC string given
 * to the reader must match those given to the writer.
 */
using System;
using System.Net.NetworkInformation;
using System.IO;
using System.Globalization;
using System.Collections;

namespace LicenseDLL
{
    public class LicenseInfo
    {
        /// <summary>
        /// Returns one string per interface, in the order the enumeration gives them.
        /// PhysicalAddress.ToString yields uppercase hex digits with no separators, so an Ethernet
        /// address gives 12 characters and an interface without an address gives an empty string.
        /// </summary>
        public ArrayList getAllMACid()
        {
            ArrayList al = new ArrayList();
            NetworkInterface[] nic = NetworkInterface.GetAllNetworkInterfaces();
            for (int i = 0; i < nic.Length; i++)
            {
                PhysicalAddress phyAdd = nic[i].GetPhysicalAddress();
                al.Add(phyAdd.ToString());
            }

            return (al);
        }

        /// <summary>
        /// Takes only the first enumerated interface and throws IndexOutOfRangeException when the
        /// machine reports none.
        /// </summary>
        public string getParticularMACid()
        {
            NetworkInterface[] nic = NetworkInterface.GetAllNetworkInterfaces();
            PhysicalAddress phyAdd = nic[0].GetPhysicalAddress();
            return (phyAdd.ToString());
        }

        public string getLoginUser()
        {
            return (Environment.UserName);
        }

        /// <summary>
        /// Checks characters One[3], Three[0], Four[0] and Three[3] against the first three digits
        /// of ProductID, folding sums with a step of 21. A non-digit ProductID character or a group
        /// shorter than 4 characters throws, and the catch turns that into 1.
        /// </summary>
        public int MacValidateSet1(string ProductID, string One, string Three, string Four)
        {
            int err = 0;
            try
            {
                string b1, b3, b4, d2, two, four, c, ch4;
                b1 = One;
                b3 = Three;
                b4 = Four;
                two = Three;

                d2 = b1.Substring(3, 1);
                c = b3.Substring(0, 1);
                four = b4.Substring(0, 1);
                ch4 = two.Substring(3, 1);
                int iCh1 = 0, iCch4 = 0, iDch4 = 0, iCh4 = 0;
                iCh1 = Convert.ToInt32(Convert.ToChar(d2));
                iCch4 = Convert.ToInt32(Convert.ToChar(c));
                iDch4 = Convert.ToInt32(Convert.ToChar(four));
                iCh4 = Convert.ToInt32(Convert.ToChar(ch4));
                int i1, i2, i3;
                i1 = 0; i2 = 0; i3 = 0;
                i1 = Convert.ToInt32(ProductID.Substring(0, 1));
                i2 = Convert.ToInt32(ProductID.Substring(1, 1));
                i3 = Convert.ToInt32(ProductID.Substring(2, 1));

                // The product digits shift the character codes, so the same key passes only for
                // one product ID.
                iCh1 = iCh1 - i1;
                iCch4 = iCch4 - i2;
                iDch4 = iDch4 + i3 + 1;

                // Subtracts 21 until the sum is the code of a digit (48–57) or an uppercase letter
                // (65–90). Example: One[3]='A' (65), Three[0]='B' (66), ProductID "123" gives 64 +
                // 64 = 128, then 107, then 86 ('V'), so Four[0] must satisfy Four[0] + 3 + 1 = 86,
                // i.e. 'R'.
                int cCheck1 = iCh1 + iCch4;
                while (((Convert.ToInt32(cCheck1) < 48) || (Convert.ToInt32(cCheck1) > 57)) && ((Convert.ToInt32(cCheck1) < 65) || (Convert.ToInt32(cCheck1) > 90)))
                {
                    cCheck1 = Convert.ToInt32(cCheck1) - 21;
                }

                // Stays 0 when the first check fails, and no digit or letter code equals 0, so the
                // final comparison then fails.
                int bCheck1 = 0;
                if (Convert.ToInt32(cCheck1) == Convert.ToInt32(iDch4))
                {
                    // The second sum adds the folded value back in, and the result is folded the
                    // same way before it is compared with Three[3].
                    bCheck1 = iCh1 + iCch4 + cCheck1;
                    while (((Convert.ToInt32(bCheck1) < 48) || (Convert.ToInt32(bCheck1) > 57)) && ((Convert.ToInt32(bCheck1) < 65) || (Convert.ToInt32(bCheck1) > 90)))
                    {
                        bCheck1 = Convert.ToInt32(bCheck1) - 21;
                    }
                }

                if (Convert.ToInt32(bCheck1) == iCh4)
                    err = 0;
                else
                    err = 1;
            }
            catch (Exception )
            {
                err = 1;
            }
            return (err);
        }

        /// <summary>
        /// Same two-stage scheme as MacValidateSet1, but on One[0], Two[2], Four[3] and Two[3],
        /// with no product offsets and a folding step of 22.
        /// </summary>
        public int MacValidateSet2(string One, string Two, string Four)
        {
            int err = 0;
            try
            {
                string ch1, cch4, dch4;
                string b1, b2, b4, two, c;
                b1 = One;
                b2 = Two;
                b4 = Four;
                two = Two;

                ch1 = b1.Substring(0, 1);
                cch4 = b2.Substring(2, 1);
                dch4 = b4.Substring(3, 1);
                c = two.Substring(3, 1);

                int iCh1 = 0, iCch4 = 0, iDch4 = 0, iCh4 = 0;

                iCh1 = Convert.ToInt32(Convert.ToChar(ch1));
                iCch4 = Convert.ToInt32(Convert.ToChar(cch4));
                iDch4 = Convert.ToInt32(Convert.ToChar(dch4));
                iCh4 = Convert.ToInt32(Convert.ToChar(c));

                int cCheck1 = iCh1 + iCch4;
                while (((Convert.ToInt32(cCheck1) < 48) || (Convert.ToInt32(cCheck1) > 57)) && ((Convert.ToInt32(cCheck1) < 65) || (Convert.ToInt32(cCheck1) > 90)))
                {
                    cCheck1 = Convert.ToInt32(cCheck1) - 22;
                }

                int bCheck1 = 0;
                if (Convert.ToInt32(cCheck1) == Convert.ToInt32(iDch4))
                {
                    bCheck1 = iCh1 + iCch4 + cCheck1;
                    while (((Convert.ToInt32(bCheck1) < 48) || (Convert.ToInt32(bCheck1) > 57)) && ((Convert.ToInt32(bCheck1) < 65) || (Convert.ToInt32(bCheck1) > 90)))
                    {
                        bCheck1 = Convert.ToInt32(bCheck1) - 22;
                    }
                }

                if (Convert.ToInt32(bCheck1) == iCh4)
                    err = 0;
                else
                    err = 1;
            }
            catch (Exception )
            {
                err = 1;
            }
            return (err);
        }

        /// <summary>
        /// Links the key to the machine. Convert.ToChar on a string needs exactly one character, so
        /// each Mac argument must be a single character or the catch returns 1.
        /// </summary>
        public int MacValidateSet3(string Mac9, string Mac12, string Mac3, string One,
            string Three, string Two, string Four)
        {
            int err = 0;
            try
            {
                string b1, b3, b4, cch4, ch1, two, c;
                b1 = One;
                b3 = Three;
                b4 = Two;
                c = Four;

                // One[1], Three[2] and Two[0] are summed, and Four[2] is the expected folded
                // result.
                two = b1.Substring(1, 1);
                ch1 = b3.Substring(2, 1);
                cch4 = b4.Substring(0, 1);
                c = c.Substring(2, 1);

                int iCh1 = 0, iCch4 = 0, iDch4 = 0, iCh4 = 0;

                iCh1 = Convert.ToInt32(Convert.ToChar(two));
                iCch4 = Convert.ToInt32(Convert.ToChar(ch1));
                iDch4 = Convert.ToInt32(Convert.ToChar(cch4));
                iCh4 = Convert.ToInt32(Convert.ToChar(c));

                int i9, i12, i3;

                i9 = Convert.ToInt32(Convert.ToChar(Mac9));
                i12 = Convert.ToInt32(Convert.ToChar(Mac12));
                i3 = Convert.ToInt32(Convert.ToChar(Mac3));

                // Example: MAC "001A2B3C4D5E" gives mac9 '4' (52), mac12 'E' (69) and mac3 '1'
                // (49), a total of 170. The key's three characters must also sum to 170, which
                // folds by 23 through 147, 124 and 101 to 78 ('N'), so Four[2] must be 'N'.
                int Totalmac = i9 + i12 + i3;
                int Totalkey = iCh1 + iCch4 + iDch4;

                if (Totalmac == Totalkey)
                {
                    while (((Convert.ToInt32(Totalkey) < 48) || (Convert.ToInt32(Totalkey) > 57)) && ((Convert.ToInt32(Totalkey) < 65) || (Convert.ToInt32(Totalkey) > 90)))
                    {
                        Totalkey = Convert.ToInt32(Totalkey) - 23;
                    }
                }
                else
                    err = 1;

                // This comparison alone sets the returned value.
                if (Convert.ToInt32(Totalkey) == iCh4)
                    err = 0;
                else
                    err = 1;
            }
            catch (Exception )
            {
                err = 1;
            }
            return (err);
        }

        /// <summary>
        /// Uses Two[1] plus Four[1], compared with One[2], and the second folded sum compared with
        /// Three[1], with a folding step of 24. The parameter names differ from the key groups that
        /// readLicFileMac passes in.
        /// </summary>
        public int MacValidateSet4(string Two, string Four, string One, string Three)
        {
            int err = 0;
            try
            {
                string b1, b3, b4, cch4, ch1, two, c;
                b1 = Two;
                b3 = Four;
                b4 = One;
                c = Three;

                two = b1.Substring(1, 1);
                ch1 = b3.Substring(1, 1);
                cch4 = b4.Substring(2, 1);
                c = c.Substring(1, 1);

                int iCh1 = 0, iCch4 = 0, iDch4 = 0, iCh4 = 0;

                iCh1 = Convert.ToInt32(Convert.ToChar(two));
                iCch4 = Convert.ToInt32(Convert.ToChar(ch1));
                iDch4 = Convert.ToInt32(Convert.ToChar(cch4));
                iCh4 = Convert.ToInt32(Convert.ToChar(c));

                int cCheck1 = iCh1 + iCch4;
                while (((cCheck1 < 48) || (cCheck1 > 57)) && ((cCheck1 < 65) || (cCheck1 > 90)))
                {
                    cCheck1 = cCheck1 - 24;
                }

                int bCheck1 = 0;
                if (cCheck1 == iDch4)
                {
                    bCheck1 = iCh1 + iCch4 + cCheck1;
                    while (((bCheck1 < 48) || (bCheck1 > 57)) && ((bCheck1 < 65) || (bCheck1 > 90)))
                    {
                        bCheck1 = bCheck1 - 24;
                    }
                }

                if (Convert.ToInt32(bCheck1) == iCh4)
                    err = 0;
                else
                    err = 1;
            }
            catch (Exception )
            {
                err = 1;
            }
            return (err);
        }

        /// <summary>
        /// Has no try block, so a field shorter than its slot, a character above 255 or a badly
        /// shaped date throws to the caller. Otherwise it returns true.
        /// </summary>
        public bool writeLicFileMac(string strLicFileName, string strLicenseeName, string strLicKey, string strMacID, string strProductID, string strProductVer, string strActivationDt)
        {
            bool lfOK = true;
            long temp = 0;
            //for license - take 250 bytes
            byte[] bytes = new byte[250];
            int VRC = 0;
            int i = 0;
            lfOK = true;
            // Random.Next(1, 250) returns 1..249, so each filler byte is 2..250. These bytes
            // remain only in the gaps between fields.
            for (i = 0; i <= 249; i++)
            {
                Random rndNos = new Random();
                temp = rndNos.Next(1, 250) + 1;
                bytes[i] = Convert.ToByte(temp);
            }
            // Writes the name from offset 0 and a NUL right after it. Readers stop at that NUL and
            // search only bytes 0..100.
            for (i = 0; i <= strLicenseeName.Length - 1; i++)
            {
                bytes[i] = Convert.ToByte(Convert.ToChar(strLicenseeName.Substring(i, 1)));
            }
            bytes[strLicenseeName.Length] = Convert.ToByte(0);
            // Layout: key at 100..115, MAC at 118..129, product ID at 132..134, version from 136,
            // activation stamp at 146..160.
            for (i = 0; i < 16; i++)
            {
                bytes[100 + i] = Convert.ToByte(Convert.ToChar(strLicKey.Substring(i, 1)));
            }
            for (i = 0; i < 12; i++)
            {
                bytes[118 + i] = Convert.ToByte(Convert.ToChar(strMacID.Substring(i, 1)));
            }
            for (i = 0; i < 3; i++)
            {
                bytes[132 + i] = Convert.ToByte(Convert.ToChar(strProductID.Substring(i, 1)));
            }
            for (i = 0; i < 9; i++)
            {
                bytes[136 + i] = Convert.ToByte(Convert.ToChar(strProductVer.Substring(i, 1)));
            }

            //Date processing. Make sure DD/MM/YYYY
            string date;
            string time;
            string[] Tokens;
            // Treats the last 5 characters as the time part and the rest as the date, split on the
            // current culture's date separator.
            date = strActivationDt.Remove(strActivationDt.Length - 5);
            time = strActivationDt.Substring(strActivationDt.Length - 5);
            string sep = Convert.ToString(DateTimeFormatInfo.CurrentInfo.DateSeparator);
            char Separator = Convert.ToChar(sep);
            Tokens = date.Split(Separator);
            // Pads each one-character date token with a leading zero so the fields have fixed
            // widths. The date is then rejoined with '/' whatever the culture's separator, and
            // only its first 15 characters are stored.
            if (Tokens[0].Length == 1)
                Tokens[0] = '0' + Tokens[0];
            if (Tokens[1].Length == 1)
                Tokens[1] = '0' + Tokens[1];
            if (Tokens[2].Length == 1)
                Tokens[2] = '0' + Tokens[2];
            strActivationDt = Tokens[0] + '/' + Tokens[1] + '/' + Tokens[2] + time;


            for (i = 0; i < 15; i++)
            {
                bytes[146 + i] = Convert.ToByte(Convert.ToChar(strActivationDt.Substring(i, 1)));
            }

            // XORs every byte except offset 136 and stores the result there. readLicFileMac
            // recomputes it over the same ranges, so both loops must stay in step.
            VRC = 0;
            for (i = 0; i <= 135; i++)
            {
                VRC = VRC ^ bytes[i];
            }
            for (i = 137; i <= 249; i++)
            {
                VRC = VRC ^ bytes[i];
            }
            bytes[136] = Convert.ToByte(VRC);

            FileStream fInfo = File.OpenWrite(strLicFileName);
            // Create a new stream to write to the file.
            BinaryWriter w = new BinaryWriter(fInfo);
            // Writing license file.

            for (i = 0; i <= 249; i++)
            {
                w.Write(bytes[i]);
            }
            w.Close();
            fInfo.Close();

            return (lfOK);
        }

        /// <summary>
        /// Reports its result as a message string, and only "Valid License." means success. Any
        /// exception, including a missing file from FileInfo.Length, becomes "Error Reading License
        /// file!".
        /// </summary>
        public string readLicFileMac(string strLicFileName, string strProdID, string strMachMacID)
        {
            try
            {
                int i = 0;
                if (strLicFileName == "")
                    return "License file does not exists!";
                FileInfo LicenseFile = new FileInfo(strLicFileName);
                long LicenseSize = LicenseFile.Length;
                // Only an exact 250-byte file is accepted, which also keeps the fixed offsets
                // below within range.
                if (LicenseSize != 250)
                    return "License file is corrupt!";

                byte[] bytes = new byte[250];
                bytes = File.ReadAllBytes(strLicFileName);

                // Prints every byte to the console as a decimal number before validating.
                for (int i1 = 0; i1 < bytes.Length; i1++)
                {
                    Console.WriteLine(bytes[i1] + "");
                }
                int VRC = 0;
                i = 0;
                for (i = 0; i <= 135; i++)
                {
                    VRC = VRC ^ bytes[i];
                }
                for (i = 137; i <= 249; i++)
                {
                    VRC = VRC ^ bytes[i];
                }
                if (VRC != bytes[136])
                    return "License is In-valid!";
                string sFile = "";
                for (i = 132; i < (132 + 3); i++)
                {
                    sFile = sFile + Convert.ToChar(bytes[i]);
                }
                // The comparison is exact and case-sensitive, so strProdID must be the same 3
                // characters that were written.
                if (sFile != strProdID)
                    return "License is In-valid for this product!";

                sFile = "";
                for (i = 118; i < (118 + 12); i++)
                {
                    sFile = sFile + Convert.ToChar(bytes[i]);
                }
                // strMachMacID must equal the stored 12 characters exactly. It is then safe for
                // the Substring calls at indexes 8, 11 and 2.
                if (sFile != strMachMacID)
                    return "License is In-valid for this machine!";

                sFile = "";
                for (i = 100; i < (100 + 16); i++)
                {
                    sFile = sFile + Convert.ToChar(bytes[i]);
                }

                string KeyFirst, KeySecond, KeyThird, KeyFourth;
                // Splits the stored 16-character key into four 4-character groups.
                KeyFirst = sFile.Substring(0, 4);
                KeySecond = sFile.Substring(4, 4);
                KeyThird = sFile.Substring(8, 4);
                KeyFourth = sFile.Substring(12, 4);

                string mac9, mac12, mac3;
                mac9 = "";
                mac12 = "";
                mac3 = "";

                mac9 = strMachMacID.Substring(8, 1);
                mac12 = strMachMacID.Substring(11, 1);
                mac3 = strMachMacID.Substring(2, 1);

                // Short-circuit evaluation stops at the first set that returns nonzero.
                if (MacValidateSet1(strProdID, KeyFirst, KeyThird, KeyFourth) != 0 ||
                    MacValidateSet2(KeyFirst, KeySecond, KeyFourth) != 0 ||
                    MacValidateSet3(mac9, mac12, mac3, KeyFirst, KeyThird, KeySecond, KeyFourth) != 0 ||
                    MacValidateSet4(KeySecond, KeyFourth, KeyFirst, KeyThird) != 0)
                    return "License has In-valid Key in it!";

                sFile = "";
                string strActivDt = "";
                // Reads bytes 0..100 and cuts them at the first NUL, which holds the licensee
                // name. If there is no NUL, IndexOf gives -1, Remove throws, and the catch returns
                // the read-error message.
                for (i = 0; i <= 100; i++)
                {
                    sFile = sFile + Convert.ToChar(bytes[i]);
                }
                int lengthFile;
                lengthFile = sFile.IndexOf('\0');
                strActivDt = sFile.Remove(lengthFile);

                // An empty name at offset 0, meaning a NUL in the first byte, is rejected.
                if (strActivDt == "")
                    return "License is not valid for this user!";

                return "Valid License.";
            }
            catch (Exception) { return "Error Reading License file!"; }
        }

        /// <summary>
        /// Extracts the licensee name the same way readLicFileMac does, but without a try block. A
        /// file shorter than 101 bytes, or one with no NUL in bytes 0..100, throws to the caller.
        /// </summary>
        public string GetLicenseeName(string strLicFileName)
        {
            byte[] bytes = new byte[250];
            bytes = File.ReadAllBytes(strLicFileName);

            string sFile = "";
            string LicenseeName = "";

            for (int i = 0; i <= 100; i++)
            {
                sFile = sFile + Convert.ToChar(bytes[i]);
            }
            int LengthFile = sFile.IndexOf('\0');
            LicenseeName = sFile.Remove(LengthFile);
            return LicenseeName;
        }
    }
}
