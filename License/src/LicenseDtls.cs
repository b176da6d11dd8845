/*
 * Creates, reads and checks fixed 250-byte license files, decodes fields hidden in a 24-character
 * key, and keeps a generated machine ID in the local-machine registry. In a file, random filler
 * surrounds the licensee name at byte 0, the 12-character MAC at 131, an XOR checksum at 143, a
 * version at 145, a date at 199, a 3-character product ID at 220, the key at 225 and an expiry
 * flag at 249. readLicFileMac checks the checksum, product, MAC and key (through
 * ValidateAllDetails), then GetExpiryDate decodes the expiry from the stored key and byte 249 is
 * rewritten. Encryption, Write_Registry, Read_Registry and chk_valid_Macid form a separate
 * registry path for a generated ID whose derived characters are rechecked on read.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Diagnostics;
using Microsoft.Win32;


namespace License
{
    public class LicenseDtls
    {
       /// <summary>
       /// Step added repeatedly to a key character by the Get* decoding helpers until that value,
       /// minus another key character, reaches the wanted range.
       /// </summary>
       private const int constNumber = 31;
        /// <summary>
        /// Shared list reused by every getProductIdVersion call; callers receive this same
        /// instance, so a later call clears and refills a list an earlier caller may still hold.
        /// </summary>
        ArrayList prodId = new ArrayList();
        /// <summary>
        /// One generator kept for the object's lifetime, so successive Get_New_MAC_ID calls draw
        /// from one sequence.
        /// </summary>
        private Random Randomno = new Random();

        /// <summary>
        /// Maps an exact, case-sensitive license type name to a two-item list: index 0 is the
        /// 3-character product ID written at bytes 220..222 and index 1 is the 9-character version
        /// written at 145..153 by writeLicFileMac. An unknown name leaves the list empty.
        /// </summary>
        public ArrayList getProductIdVersion(string type)
        {
            // Clearing first keeps only the current pair; at most one branch below can match
            // because the names all differ.
            prodId.Clear();
            if (type == "Carl Zenlelio SPC Import Utility")
            {
                prodId.Add("064");
                prodId.Add("05.25.000");
            }
            if (type == "Nautilus StandAlone")
            {
                prodId.Add("057");
                prodId.Add("05.25.000");
            }
            if (type == "Nautilus Viewer Version")
            {
                prodId.Add("060");
                prodId.Add("05.25.000");
            }
            if (type == "Nautilus Concurrent")
            {
                prodId.Add("021");
                prodId.Add("05.23.000");
            }
            if (type == "FMEAExecutive StandAlone")
            {
                prodId.Add("058");
                prodId.Add("05.25.000");
            }
            if (type == "FMEAExecutive Concurrent")
            {
                prodId.Add("018");
                prodId.Add("05.23.000");
            }
            if (type == "SPC WorkBench StandAlone")
            {
                prodId.Add("052");
                prodId.Add("05.25.000");
            }
            if (type == "SPC WorkBench Concurrent")
            {
                prodId.Add("019");
                prodId.Add("05.23.000");
            }
            if (type == "GD&TWIZ StandAlone")
            {
                prodId.Add("055");
                prodId.Add("05.25.000");
            }
            if (type == "GD&TWIZ Concurrent")
            {
                prodId.Add("020");
                prodId.Add("05.23.000");
            }
            if (type == "SPC Analyst StandAlone")
            {
                prodId.Add("061");
                prodId.Add("05.25.000");
            }
            if (type == "SPC Analyst Concurrent")
            {
                prodId.Add("023");
                prodId.Add("05.23.000");
            }
            if (type == "Tolerance Modeler StandAlone")
            {
                prodId.Add("062");
                prodId.Add("05.25.000");
            }
            if (type == "ProMSA .NET StandAlone")
            {
                prodId.Add("063");
                prodId.Add("05.25.000");
            }
            if (type == "ProMSA Concurrent")
            {
                prodId.Add("024");
                prodId.Add("05.23.000");
            }
            if (type == "Process Capability Wizard")
            {
                prodId.Add("051");
                prodId.Add("05.25.000");
            }
            if (type == "Nautilus 8 Free Version")
            {
                prodId.Add("065");
                prodId.Add("05.25.000");
            }
            return prodId;
        }
       /// <summary>
       /// Collects addresses of Ethernet interfaces whose description lacks bluetooth or virtual in
       /// lower or leading-capital case. PhysicalAddress.ToString gives uppercase hex with no
       /// separators, so a 6-byte address is exactly 12 characters, the width the license file
       /// stores at 131..142.
       /// </summary>
       public ArrayList getAllMACid()
       {
           ArrayList MAC_list = new ArrayList();
           NetworkInterface [] nics = NetworkInterface.GetAllNetworkInterfaces();
           for(int i=0;i<nics.Length;i++)
           {
               if (nics[i].NetworkInterfaceType == NetworkInterfaceType.Ethernet)
               {
                   if ((!nics[i].Description.ToString().Contains("bluetooth") && !nics[i].Description.ToString().Contains("Bluetooth")) && (!nics[i].Description.ToString().Contains("virtual") && !nics[i].Description.ToString().Contains("Virtual")))
                   {
                       PhysicalAddress address = nics[i].GetPhysicalAddress();
                       // The length test drops empty addresses and any not 6 bytes long.
                       if (address.ToString() != "" && address.ToString().Length == 12)
                       {
                           MAC_list.Add(address.ToString());
                       }
                   }
               }
           }
           return MAC_list;
       }
       /// <summary>
       /// Returns the first Ethernet interface passing the same description filter, without the
       /// length check, or an empty string when none matches.
       /// </summary>
       public string getParticularMACid()
       {
           string macId = "";
           NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
           for(int i=0;i<nics.Length;i++)
           {
               if (nics[i].NetworkInterfaceType == NetworkInterfaceType.Ethernet)
               {
                   PhysicalAddress address = nics[i].GetPhysicalAddress();
                   if ((!nics[i].Description.ToString().Contains("bluetooth") && !nics[i].Description.ToString().Contains("Bluetooth")) && (!nics[i].Description.ToString().Contains("virtual") && !nics[i].Description.ToString().Contains("Virtual")))
                   {
                       macId = address.ToString();
                       break;
                   }                    
               }
           }
           return macId;
       }
       /// <summary>
       /// Current Windows user name taken from the process environment.
       /// </summary>
       public string getLoginUser()
       {
           return Environment.UserName;
       }
               /// <summary>
               /// Runs the four key checks with short-circuit &amp;&amp;, so later checks run only
               /// when earlier ones pass. MACID needs at least 12 characters and key at least 24,
               /// or an index exception escapes to the caller; readLicFileMac catches it.
               /// </summary>
               public string ValidateAllDetails(string key, string MACID, string ProductCode)
        {
            if (!((ValidateProductCode(key, ProductCode) && ValidateMACID(key, MACID)) && ValidateMACIDSum(MACID, key) && ValidateGrandSum(key)))
                    return "Invalid Licensee File...";
            return "Valid";
        }

        /// <summary>
        /// Builds a 3-character code from key positions 4, 11 and 17, offset by positions 1, 5 and
        /// 13, and requires it to equal ProductCode exactly, which readLicFileMac passes as the
        /// same ID stored at bytes 220..222.
        /// </summary>
        private bool ValidateProductCode(string key,string ProductCode)
        {
            string prodCode = "";
            int value = GetProductCode(1, 4,key);
            prodCode = prodCode + Convert.ToChar(value).ToString();
            value = GetProductCode(5, 11, key);
            prodCode = prodCode + Convert.ToChar(value).ToString();
            value = GetProductCode(13, 17, key);
            prodCode = prodCode + Convert.ToChar(value).ToString();
            if (prodCode == ProductCode) return true;
            else return false;
        }

        /// <summary>
        /// Takes Key[prodPos] and, if it is above 59, adds 31 until that value minus Key[randPos]
        /// is at least 48, returning the difference as a character code; at 59 or less it returns
        /// 0. Example: 'A' (65) with 'Z' (90) gives 96-90=6, 127-90=37, then 158-90=68, so 'D'.
        /// </summary>
        private int GetProductCode(int randPos,int prodPos, string Key)
        {
            int keyval = Key[prodPos];
            int valcode = 0;
            int checkcount = 0;
            // keyval + 31 > 90 holds for codes 60 and up, which covers all letters and excludes
            // digits.
            if ((keyval + constNumber) > 90)
            {
                if (checkcount < 48)
                {
                    while (checkcount < 48)
                    {
                        if ((keyval + constNumber) > 90)
                        {
                            valcode = keyval + constNumber;
                            keyval = valcode;
                        }
                        // keyval only grows, so every pass adds another 31 and the difference
                        // rises until it reaches 48, the code of '0'.
                        checkcount = valcode - Convert.ToInt32(Key[randPos]);
                    }
                }
                else
                {
                    return checkcount;
                }
            }
            else
            {
                return checkcount;
            }

            return checkcount;
        }

        /// <summary>
        /// Decodes characters from key positions 2, 6 and 14 (offset by 5, 19 and 23) and compares
        /// them with MACID characters 8, 11 and 2, the positions Get_New_MAC_ID fills with digits.
        /// </summary>
        private bool ValidateMACID(string key,string MACID)
        {
            string macPass = "";
            string mac1="";
            string mac2="";
            int value = GetMACID(5, 2,key);
            mac1 = Convert.ToChar(value).ToString();
            value = GetMACID(19, 6, key);
            mac2 = Convert.ToChar(value).ToString();
            value = GetMACID(23, 14, key);
            macPass = Convert.ToChar(value).ToString();
            if (macPass != MACID[2].ToString() || mac1 != MACID[8].ToString() || mac2 != MACID[11].ToString()) return false;
         
            return true;
        }
       
        /// <summary>
        /// Same rule as GetProductCode: the first Key[MACPos] + 31k (k at least 1) minus
        /// Key[randPos] that reaches 48, or 0 when Key[MACPos] is 59 or less.
        /// </summary>
        private int GetMACID(int randPos, int MACPos,string Key)
        {
            int Macval = Key[MACPos];
            int valcode = 0;
            int checkcount = 0;
            if ((Macval + constNumber) > 90)
            {
                if (checkcount < 48)
                {
                    while (checkcount < 48)
                    {
                        if ((Macval + constNumber) > 90)
                        {
                            valcode = Macval + constNumber;
                            Macval = valcode;
                        }
                        checkcount = valcode - Convert.ToInt32(Key[randPos]);
                    }
                }
                else
                {
                    return checkcount;
                }
            }
            else
            {
                return checkcount;
            }
            return checkcount;
        }
        
        /// <summary>
        /// Reduces the MAC to one digit and checks it against a value decoded from key positions 21
        /// and 23. The MAC characters are XORed together, the decimal digits of the result are
        /// summed repeatedly down to one digit, and that digit's character code (48..57) must equal
        /// GetMACID(23, 21, key). Example: XOR 123 gives 1+2+3=6, character '6', code 54.
        /// </summary>
        public bool ValidateMACIDSum(string MACID,string key)
        {
            int valAssmf = 0;
            int valbAssc = 0;
            for (int i = 0;i < MACID.Length; i++)
            {
                 valAssmf = valAssmf ^ Convert.ToInt32 (MACID[i]);
            }
            //check the value(short) is greater than one
            //if yes,add the individual digits
            string strValue = valAssmf.ToString();
            // A single-digit XOR skips the loop; each pass replaces the number by its digit sum,
            // e.g. 99 -> 18 -> 9.
            if (strValue.Length > 1)
            {
                do
                {
                    for (int i = 0;i < strValue.Length; i++)
                    {
                        valbAssc = valbAssc + Convert.ToInt32(strValue[i].ToString());
                    }
                    strValue = valbAssc.ToString();
                    valbAssc = 0;
                }while (strValue.Length > 1);

            }
            valbAssc = Convert.ToInt32(strValue);
            // Maps the digit 0..9 to its character; Convert.ToInt32 below then yields the
            // character code, not the digit.
            char ValNo = '0';
            if (valbAssc == 0) ValNo = '0';
            else if (valbAssc == 1) ValNo = '1';
            else if (valbAssc == 2) ValNo = '2';
            else if (valbAssc == 3) ValNo = '3';
            else if (valbAssc == 4) ValNo = '4';
            else if (valbAssc == 5) ValNo = '5';
            else if (valbAssc == 6) ValNo = '6';
            else if (valbAssc == 7) ValNo = '7';
            else if (valbAssc == 8) ValNo = '8';
            else if (valbAssc == 9) ValNo = '9';
            int mactemp = GetMACID(23, 21,key);
            if (Convert.ToInt32(ValNo).ToString() == mactemp.ToString())
                return true;
            return false;
        }
        
        /// <summary>
        /// Checks key[20] against the one-digit reduction of the XOR of every key character except
        /// 20 and 21; 20 holds this check digit and 21 feeds ValidateMACIDSum. Example: XOR 77
        /// gives 7+7=14, then 5, so key[20] must be '5'.
        /// </summary>
        public bool ValidateGrandSum(string key)
        {
            int val = 0;
            int cnt;
            for (cnt=0;cnt < key.Length;cnt++)
            {
                if (cnt != 20 && cnt!=21)
                    val = val ^ Convert.ToInt32(key[cnt]);
            }
            int valb = 0;
            //check the value(short) is greater than one
            //if yes,add the individual digits
            string strValue = val.ToString();
            if (strValue.Length > 1)
            {
                do
                {
                    for (cnt = 0; cnt < strValue.Length; cnt++)
                    {
                        valb = valb + Convert.ToInt32(strValue[cnt].ToString());
                    }
                    strValue = valb.ToString();
                    valb = 0;
                } while (strValue.Length > 1);

            }
            valb = Convert.ToInt32(strValue);
            char ValNo = '0';
            if (valb == 0) ValNo = '0';
            else if (valb == 1) ValNo = '1';
            else if (valb == 2) ValNo = '2';
            else if (valb == 3) ValNo = '3';
            else if (valb == 4) ValNo = '4';
            else if (valb == 5) ValNo = '5';
            else if (valb == 6) ValNo = '6';
            else if (valb == 7) ValNo = '7';
            else if (valb == 8) ValNo = '8';
            else if (valb == 9) ValNo = '9';
            if (ValNo.ToString() == key[20].ToString())
                return true;
            return false;
        }
        /// <summary>
        /// Software license (not mac id based)
        /// </summary>
        /// <param name="strLicFileName"></param>
        /// <param name="strLicenseeName"></param>
        /// <param name="strLicKey"></param>
        /// <param name="ProductId"></param>
        /// <returns></returns>
        public bool writeLicFileSoftActivation(string strLicFileName, string strLicenseeName, string strLicKey, string ProductId)
        {
            // Writes the file without MAC, version or date. strLicKey needs 24 characters and
            // ProductId 3, and every character must fit in a byte or Convert.ToByte throws.
            // Readers find the name in bytes 0..100, so it must be 100 characters or fewer for its
            // 0 terminator to be found.
            FileStream oFileStream = File.OpenWrite(strLicFileName);
            BinaryWriter oBinaryWriter = new BinaryWriter(oFileStream);

            bool bLicFile = true;
            long l = 0;
            // Every offset below indexes this 250-byte buffer, the layout shared with
            // writeLicFileMac and all readers.
            byte[] licensefile = new byte[250];
            byte[] licensefile_re = new byte[300];
            int sum = 0;
            int iCount = 0;

            bLicFile = true;

            for (iCount = 0; iCount <= 249; iCount++)
            {
                Random rnd = new Random();
                // rnd.Next(1, 250) yields 1..249, so filler bytes are 2..250.
                l = rnd.Next(1, 250) + 1;               
                licensefile[iCount] = Convert.ToByte(l);
            }
            //water-mark
            for (iCount = 0; iCount <= (strLicenseeName.Length - 1); iCount++)
            {
                licensefile[iCount] = Convert.ToByte(Convert.ToChar(strLicenseeName.Substring(iCount, 1)));
            }
            // The 0 byte marks the end of the name for GetLicenseeName and readLicFileMac.
            licensefile[strLicenseeName.Length] = 0;
            //key
            for (iCount = 0; iCount < 24; iCount++)
            {
                // Key occupies 225..248, leaving byte 249 for the expiry flag.
                licensefile[225 + iCount] = Convert.ToByte(Convert.ToChar(strLicKey.Substring(iCount, 1)));
            }
            //prodId
            string strProdId = ProductId;
            for (iCount = 0; iCount < 3; iCount++)
            {
                licensefile[220 + iCount] = Convert.ToByte(Convert.ToChar(strProdId.Substring(iCount, 1)));
            }
            //sum
            sum = 0;
            // The checksum is the XOR of bytes 0..248 except 143, where it is stored; byte 249 is
            // left out so the expiry flag can be rewritten without recomputing it.
            for (iCount = 0; iCount <= 142; iCount++)
            {
                sum = sum ^ licensefile[iCount];
            }
            for (iCount = 144; iCount <= 248; iCount++)
            {
                sum = sum ^ licensefile[iCount];
            }

            // An XOR of byte values is always 0..255, so this conversion cannot overflow.
            licensefile[143] = Convert.ToByte(sum);

            //writing binary data to lic file
            for (iCount = 0; iCount <= 249; iCount++)
            {
                oBinaryWriter.Write(licensefile[iCount]);
            }

            oBinaryWriter.Close();
            oFileStream.Close();

            return bLicFile;
        }

        /// <summary>
        /// After the file opens and proves to be exactly 250 bytes, checks Key[18] against the
        /// one-digit reduction of the XOR of every other key character. FileMode.Open throws for a
        /// missing file and nothing here catches it.
        /// </summary>
        public string ValidateXOR_Soft(string Key, string strLicFileName)
        {
            int cnt = 0;
            FileStream msCheckFile = new FileStream(strLicFileName, FileMode.Open);
            BinaryReader msnbin = new BinaryReader(msCheckFile);
            byte[] reArray = msnbin.ReadBytes(Convert.ToInt32(msCheckFile.Length));
            msnbin.Close();
            msCheckFile.Close();
            cnt = 0;

            if (strLicFileName == "") return "License file does not exists!";
            FileInfo lInfo = new FileInfo(strLicFileName);
            long lSize = lInfo.Length;
            // 250 is the size both writers produce.
            if (lSize != 250) return "License file is corrupt!";

            int xorVal = 0;
            cnt = 0;
            for (cnt = 0; cnt < Key.Length; cnt++)
            {
                // Position 18 holds the check digit itself, so it is kept out of the XOR.
                if (cnt != 18)
                {
                    xorVal = xorVal ^ Convert.ToInt32(Key[cnt]);
                }
            }
            int valb = 0;
            //check the value(long) is greater than one
            //if yes,add the individual digits
            string strValue = xorVal.ToString();
            if (strValue.Length > 1)
            {
                do
                {
                    for (cnt = 0; cnt < strValue.Length; cnt++)
                    {
                        valb = valb + Convert.ToInt32(strValue[cnt].ToString());
                    }
                    strValue = valb.ToString();
                    valb = 0;
                } while (strValue.Length > 1);

            }
            valb = Convert.ToInt32(strValue);
            char ValNo = '0';
            if (valb == 0) ValNo = '0';
            else if (valb == 1) ValNo = '1';
            else if (valb == 2) ValNo = '2';
            else if (valb == 3) ValNo = '3';
            else if (valb == 4) ValNo = '4';
            else if (valb == 5) ValNo = '5';
            else if (valb == 6) ValNo = '6';
            else if (valb == 7) ValNo = '7';
            else if (valb == 8) ValNo = '8';
            else if (valb == 9) ValNo = '9';
            if (Key[18].ToString() == ValNo.ToString())
                return "Valid";
            return "Invalid";
        }

        /// <summary>
        /// Integer-array variant of GetProductCode with step 26: the first Key[prodPos] + 26k minus
        /// Key[rndPos] that reaches 48, or 0 when Key[prodPos] is 64 or less. Example: 70 with 75
        /// gives 21, 47, then 73.
        /// </summary>
        public int Validate_ProductCode_Soft(int rndPos, int prodPos, int[] Key)
        {
            int rndnum = 26;
            int keyval = Convert.ToInt32(Key[prodPos]);
            int temp_value = 0;
            int validate = 0;
            if ((keyval + rndnum) > 90)
            {
                if (validate < 48)
                {
                    while (validate < 48)
                    {
                        if ((keyval + rndnum) > 90)
                        {
                            temp_value = (int)(keyval + rndnum);
                            keyval = temp_value;
                        }
                        validate = temp_value - Convert.ToInt32(Key[rndPos]);
                    }
                }
                else
                {
                    return validate;
                }
            }
            else
            {
                return validate;
            }
            return validate;
        }


        public Boolean writeLicFileMac(string strLicFileName,
							string strLicenseeName, string strLicKey,
							string strMacID, string licensetype)
        {
            // Builds the MAC-bound license, writes it, reads the expiry back from that file and
            // writes it again with byte 249 set; the first write must come before GetExpiryDate,
            // which decodes from the key on disk. licensetype must be a name getProductIdVersion
            // knows or prodDetails[0] throws; strMacID needs 12 characters and strLicKey 24.
            FileStream oFileStream = File.OpenWrite(strLicFileName);
            BinaryWriter oBinaryWriter = new BinaryWriter(oFileStream);

            ArrayList prodDetails = new ArrayList();
            prodDetails = getProductIdVersion(licensetype);

            Boolean bLicFile = true;
            long l = 0;
            byte[] licensefile = new byte[250];
            byte[] licensefile_re = new byte[300];
            int sum = 0;
            int iCount = 0;

            bLicFile = true;

            for (iCount = 0; iCount <= 249; iCount++)
            {
                Random rnd = new Random();
                l = rnd.Next(1, 250) + 1;
                licensefile[iCount] = Convert.ToByte(l);
            }
            //water-mark
            for (iCount = 0; iCount <= (strLicenseeName.Length - 1); iCount++)
            {
                licensefile[iCount] = Convert.ToByte(Convert.ToChar(strLicenseeName.Substring(iCount, 1)));
            }
            licensefile[strLicenseeName.Length] = 0;
            //key
            for (iCount = 0; iCount < 24; iCount++)
            {
                licensefile[225 + iCount] = Convert.ToByte(Convert.ToChar(strLicKey.Substring(iCount, 1)));
            }
            //MAC ID
            for (iCount = 0; iCount < 12; iCount++)
            {
                // MAC sits at 131..142, just before the checksum byte; readLicFileMac compares it
                // with the machine's address.
                licensefile[131 + iCount] = Convert.ToByte(Convert.ToChar(strMacID.Substring(iCount, 1)));
            }
            //add prodid in the mac lic file
            string strProdId = prodDetails[0].ToString();
            for (iCount = 0; iCount < 3; iCount++)
            {
                licensefile[220 + iCount] = Convert.ToByte(Convert.ToChar(strProdId.Substring(iCount, 1)));
            }
            //add product version in the mac lic file
            string prodVersion = prodDetails[1].ToString();
            for (iCount = 0; iCount < 9; iCount++)
            {
                // Version fills 145..153, nine characters.
                licensefile[145 + iCount] = Convert.ToByte(Convert.ToChar(prodVersion.Substring(iCount, 1)));
            }
           
            //adding date and time in lic file
            string strDateTime;
            string myTime="";
            string myMonth="";
            string dateSep = DateTimeFormatInfo.CurrentInfo.DateSeparator;
            // Day and month are zero-padded to two digits.
            if (DateTime.Now.Day < 10) myTime = "0" + DateTime.Now.Day; else myTime = DateTime.Now.Day.ToString(); 
            if(DateTime.Now.Month<10) myMonth="0" + DateTime.Now.Month ;else myMonth = DateTime.Now.Month.ToString();

            // With a one-character separator, day, month and year make exactly 10 characters, and
            // the loop below copies only the first 10 to 199..208.
            strDateTime = myTime+dateSep+myMonth+dateSep+System.Convert.ToString(DateTime.Now.Year);
            strDateTime = strDateTime + "00:00";

            for (iCount = 0; iCount < 10; iCount++)
            {
                licensefile[199 + iCount] = Convert.ToByte(Convert.ToChar(strDateTime.Substring(iCount, 1)));
            }
            //sum
            sum = 0;
            // Same checksum rule as the soft writer, now also covering MAC, version and date
            // bytes.
            for (iCount = 0; iCount <= 142; iCount++)
            {
                sum = sum ^ licensefile[iCount];
            }
            for (iCount = 144; iCount <= 248; iCount++)
            {
                sum = sum ^ licensefile[iCount];
            }

            licensefile[143] = Convert.ToByte(sum);

            //writing binary data to lic file
            for (iCount = 0; iCount <= 249; iCount++)
            {
                oBinaryWriter.Write(licensefile[iCount]);
            }

            oBinaryWriter.Close();
            oFileStream.Close();

            //code to check license expired or not
            DateTime expDate = GetExpiryDate(strLicFileName);
            // TimeSpan.Days truncates, so the flag becomes 'Y' only once 24 hours have passed
            // since midnight of the expiry day; on that day itself it stays 'N'.
            TimeSpan ts = DateTime.Now.Subtract(expDate);
            if ((ts.Days) > 0)
                licensefile[249] = Convert.ToByte('Y');
            else
                licensefile[249] = Convert.ToByte('N');

            //writing binary data to lic file
            oFileStream = File.OpenWrite(strLicFileName);
            // The second write stores the buffer with the flag; the checksum at 143 stays valid
            // because it skips byte 249.
            oBinaryWriter = new BinaryWriter(oFileStream);
            for (iCount = 0; iCount <= 249; iCount++)
            {
                oBinaryWriter.Write(licensefile[iCount]);
            }

            oBinaryWriter.Close();
            oFileStream.Close();

            return bLicFile;
        }

        public string readLicFileMac(string strLicFileName, string strProdID, string strMachMacID)
        {
            // Checks size, checksum, product ID, MAC, key and licensee name in that order,
            // returning the first failure message, then handles expiry and rewrites byte 249. Any
            // exception, such as a missing file or a malformed key, becomes "Error Reading License
            // file!". strProdID must be the 3-character ID and strMachMacID the 12-character
            // address as stored.
            try
            {

                int cnt = 0;
                FileStream msCheckFile = new FileStream(strLicFileName, FileMode.Open);
                BinaryReader msnbin = new BinaryReader(msCheckFile);
                byte[] reArray = msnbin.ReadBytes(Convert.ToInt32(msCheckFile.Length));
                msnbin.Close();
                msCheckFile.Close();
                cnt = 0;

                if (strLicFileName == "") return "License file does not exists!";
                FileInfo lInfo = new FileInfo(strLicFileName);
                long lSize = lInfo.Length;
                if (lSize != 250) return "License file is corrupt!";

                reArray = new byte[250];
                // The file is read again in full; the size check above ensures 250 bytes.
                reArray = File.ReadAllBytes(strLicFileName);

                int iSum = 0;
                cnt = 0;
                for (cnt = 0; cnt <= 142; cnt++)
                {
                    iSum = iSum ^ reArray[cnt];
                }
                for (cnt = 144; cnt <= 248; cnt++)
                {
                    iSum = iSum ^ reArray[cnt];
                }

                // iSum is 0..255 and is compared with the stored byte widened to int.
                if (iSum != reArray[143]) return "License is In-valid!";

                string strTemp = "";
                for (cnt = 220; cnt < 223; cnt++)
                {
                    strTemp = strTemp + Convert.ToChar(reArray[cnt]);
                }

                if (strTemp != strProdID)// compare product id with license file
                    return "License is In-valid for this product!";

                strTemp = "";
                for (cnt = 131; cnt < 143; cnt++)
                {
                    strTemp = strTemp + Convert.ToChar(reArray[cnt]);
                }

                if (strTemp != strMachMacID)// compare mac id with license file
                    return "License is In-valid for this machine!";

                strTemp = "";
                for (cnt = 225; cnt < 249; cnt++)
                {
                    strTemp = strTemp + Convert.ToChar(reArray[cnt]);
                }

                // Bytes 225..248 rebuild the 24-character key; ValidateAllDetails ties it to the
                // MAC and product ID just compared.
                if (ValidateAllDetails(strTemp, strMachMacID, strProdID) != "Valid")
                    return "License has In-valid Key in it!";

                //compare the machine user name
                string tempVal = "";
                string matchVal = "";
                for (cnt = 0; cnt <= 100; cnt++)
                {
                    tempVal = tempVal + Convert.ToChar(reArray[cnt]);
                }
                // IndexOf returns -1 when bytes 0..100 hold no 0 byte, and Remove then throws,
                // landing in the catch.
                int idexVal = tempVal.IndexOf('\0');
                matchVal = tempVal.Remove(idexVal);
                if (matchVal == "") return "License is not valid for this user!";
                
                //code to check license is expired or not
                if (Convert.ToChar(reArray[249]) == 'Y')
                    return "License Expired";

                // A stored 'Y' has already returned, so once set the flag is never cleared, even
                // if the clock moves back; otherwise the date is rechecked and written back before
                // answering.
                DateTime expDate = GetExpiryDate(strLicFileName);
                TimeSpan ts = DateTime.Now.Subtract(expDate);
                if ((ts.Days) > 0)
                    reArray[249] = Convert.ToByte('Y');
                else
                    reArray[249] = Convert.ToByte('N');

                //writing binary data to lic file
                FileStream oFileStream = File.OpenWrite(strLicFileName);
                BinaryWriter oBinaryWriter = new BinaryWriter(oFileStream);
                for (cnt = 0; cnt <= 249; cnt++)
                {
                    oBinaryWriter.Write(reArray[cnt]);
                }

                oBinaryWriter.Close();
                oFileStream.Close();
                if (Convert.ToChar(reArray[249]) == 'Y')
                {
                    // Lower-case "expired" marks a flag just set, capital "Expired" one already
                    // stored; callers comparing text must accept both.
                    return "License expired";
                }
               
                return "Valid License.";

            }
            catch (Exception)
            {
                return "Error Reading License file!";
            }


        }

        /// <summary>
        /// Expiry-only check with the same sticky flag as readLicFileMac, but with no size,
        /// checksum or key checks and no catch, so a missing or short file throws to the caller.
        /// </summary>
        public string LicenseFileExpiryVerification(string strLicFileName)
        {
            FileStream msCheckFile = new FileStream(strLicFileName, FileMode.Open);
            BinaryReader msnbin = new BinaryReader(msCheckFile);
            byte[] reArray = msnbin.ReadBytes(Convert.ToInt32(msCheckFile.Length));
            msnbin.Close();
            msCheckFile.Close();
          
            reArray = new byte[250];
            reArray = File.ReadAllBytes(strLicFileName);

            if (Convert.ToChar(reArray[249]) == 'Y')
                return "License Expired";
            DateTime expDate = GetExpiryDate(strLicFileName);
            TimeSpan ts = DateTime.Now.Subtract(expDate);
            if ((ts.Days) > 0)
                reArray[249] = Convert.ToByte('Y');
            else
                reArray[249] = Convert.ToByte('N');
            //writing binary data to lic file
            FileStream oFileStream = File.OpenWrite(strLicFileName);
            BinaryWriter oBinaryWriter = new BinaryWriter(oFileStream);
            int cnt;
            for (cnt = 0; cnt <= 249; cnt++)
            {
                oBinaryWriter.Write(reArray[cnt]);
            }

            oBinaryWriter.Close();
            oFileStream.Close();
            if (Convert.ToChar(reArray[249]) == 'Y')
            {
                return "License expired";
            }
            return "Valid License.";
        }
        /// <summary>
        /// returns the licensee name from the lic file
        /// </summary>
        /// <param name="strLicFileName"></param>
        /// <returns></returns>
        public string GetLicenseeName(string strLicFileName)
        {
            // Returns bytes 0..100 up to the first 0 byte as the licensee name; with no 0 byte
            // there, Remove(-1) throws, and a file shorter than 101 bytes throws on indexing.
            byte[] reArray = new byte[250];
            reArray = File.ReadAllBytes(strLicFileName);

            string tempVal = "";
            string matchVal = "";
            for (int cnt = 0; cnt <= 100; cnt++)
            {
                tempVal = tempVal + Convert.ToChar(reArray[cnt]);
            }
            int idexVal = tempVal.IndexOf('\0');
            matchVal = tempVal.Remove(idexVal);
            return matchVal;
        }

        /// <summary>
        /// Decodes characters from stored key positions 0, 10 and 18, offset by 16, 16 and 19, and
        /// returns them as a 3-character string; on any failure it returns the error text instead,
        /// so callers must tell the two apart.
        /// </summary>
        public string GetConcurrentUsers(string strLicFileName)
        {
            try
            {
                byte[] reArray = new byte[250];
                reArray = File.ReadAllBytes(strLicFileName);

                string strTemp = "";
                for (int cnt = 225; cnt < 249; cnt++)
                {
                    strTemp = strTemp + Convert.ToChar(reArray[cnt]);
                }
                string passKey = strTemp;

                string temp = "";
                int val = GetConcUsers(16, 0, passKey);
                temp = temp + Convert.ToChar(val).ToString();
                val = GetConcUsers(16, 10, passKey);
                temp = temp + Convert.ToChar(val).ToString();
                val = GetConcUsers(19, 18, passKey);
                temp = temp + Convert.ToChar(val).ToString();
                return temp;
            }
            catch (Exception)
            {
                return "Error Reading License file!";
            }
        }

        /// <summary>
        /// Same rule as GetProductCode with step 31 and floor 48; a Key[concPos] of 59 or less
        /// returns 0, which GetConcurrentUsers turns into a '\0' character.
        /// </summary>
        private int GetConcUsers(int randPos, int concPos, string Key)
        {
            int varhold = Key[concPos];
            int valcode = 0;
            int count = 0;
            if ((varhold + constNumber) > 90)
            {
                if (count < 48)
                {
                    while (count < 48)
                    {
                        if ((varhold + constNumber) > 90)
                        {
                            valcode = varhold + constNumber;
                            varhold = valcode;
                        }
                        count = valcode - Convert.ToInt32(Key[randPos]);
                    }
                }
                else
                {
                    return count;
                }
            }
            else
            {
                return count;
            }

            return count;
        }
        /// <summary>
        /// Decodes the expiry from the key at file bytes 225..248: the day from characters at
        /// positions 8 and 7, the month from a letter at position 12 mapped by the table below, and
        /// the year as "20" plus characters from positions 15 and 3. Example: day characters '0'
        /// and '7' give day 7, and month letter 'B' gives 3.
        /// </summary>
        public DateTime GetExpiryDate(string strLicFileName)
        {
            
            byte[] reArray = new byte[250];
            reArray = File.ReadAllBytes(strLicFileName);
            
            string strTemp = "";
            for (int cnt = 225; cnt < 249; cnt++)
            {
                strTemp = strTemp + Convert.ToChar(reArray[cnt]);
            }
            string passKey = strTemp;
            
            string temp = "";
            string temp1 = "";
            string strm = "";
            int mony = 0;
            temp = Convert.ToChar(GetExpDate(22, 8, passKey)).ToString();
            temp = temp + Convert.ToChar(GetExpDate(9, 7, passKey)).ToString();
            strm = Convert.ToChar(GetExpDate_Month(13, 12, passKey)).ToString();
            // A letter outside this table leaves mony at 0 and the DateTime constructor throws
            // ArgumentOutOfRangeException; non-digit day or year characters make Convert.ToInt32
            // throw FormatException.
            if (strm == "U") mony = 1;
            else if (strm == "S") mony = 2;
            else if (strm == "B") mony = 3;
            else if (strm == "I") mony = 4;
            else if (strm == "L") mony = 5;
            else if (strm == "A") mony = 6;
            else if (strm == "D") mony = 7;
            else if (strm == "X") mony = 8;
            else if (strm == "Z") mony = 9;
            else if (strm == "Q") mony = 10;
            else if (strm == "C") mony = 11;
            else if (strm == "Y") mony = 12;
            temp1 = Convert.ToChar(GetExpDate(1, 15, passKey)).ToString();
            temp1 = temp1 + Convert.ToChar(GetExpDate(22, 3, passKey)).ToString();
            temp1 = "20" + temp1;
            // The result is midnight of the expiry day, the point from which callers measure
            // ts.Days.
            DateTime expDt = new DateTime(Convert.ToInt32(temp1), mony, Convert.ToInt32(temp));
           
            return expDt;
        }
        /// <summary>
        /// Same rule as GetProductCode: the first Key[concPos] + 31k minus Key[randPos] reaching
        /// 48, the code of '0', or 0 when Key[concPos] is 59 or less.
        /// </summary>
        private int GetExpDate(int randPos, int concPos, string Key)
        {
            int varhold = Key[concPos];
            int valcode = 0;
            int count = 0;
            if ((varhold + constNumber) > 90)
            {
                if (count < 48)
                {
                    while (count < 48)
                    {
                        if ((varhold + constNumber) > 90)
                        {
                            valcode = varhold + constNumber;
                            varhold = valcode;
                        }
                        count = valcode - Convert.ToInt32(Key[randPos]);
                    }
                }
                else
                {
                    return count;
                }
            }
            else
            {
                return count;
            }

            return count;
        }

        /// <summary>
        /// Letter variant: for Key[concPos] above 59, adds 31 until the result minus Key[randPos]
        /// reaches 65, the code of 'A'. Example: 'A' (65) with 'M' (77) gives 19, 50, then 81,
        /// which is 'Q' and month 10.
        /// </summary>
        private int GetExpDate_Month(int randPos, int concPos, string Key)
        {
            int varhold = Key[concPos];
            int count = 0;
            while (count < 65)
            {
                if ((varhold + constNumber) > 90)
                {
                    varhold = varhold + constNumber;
                    count = varhold - Convert.ToInt32(Key[randPos]);
                }
            }
            return count;

        }

        /// <summary>
        /// mac id generation for soft lock concurrent user
        /// </summary>
        /// <returns></returns>
        public string Get_New_MAC_ID()
        {
            // Next's upper bound is exclusive, so positions 2, 8 and 11 take indices 26..34, the
            // digits '0'..'8', while other positions take any of the 36 characters; 2, 8 and 11
            // are the MAC positions ValidateMACID checks.
            string macIdList = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            // Starting from null still works because string concatenation treats null as empty.
            string mac_id = null;
            for (int cnt = 0; cnt < 12; cnt++)
            {
                if (cnt == 2 || cnt == 8 || cnt == 11)
                    mac_id = mac_id + macIdList[Randomno.Next(26, 35)];
                else
                    mac_id = mac_id + macIdList[Randomno.Next(0, 36)];
            }
            return mac_id;
        }

        /// <summary>
        /// checking the registry keys exist or not
        /// </summary>
        /// <returns></returns>
        public string Check_Keys_Exists()
        {
            // Ensures SOFTWARE and the application subkey under it exist in HKEY_LOCAL_MACHINE,
            // returning "Created" whether or not anything was made. Opening SOFTWARE for writing
            // and creating keys need write access to that hive; without it, or on any other
            // exception, the method returns "Can Not Create Registry".
            try
            {
                RegistryKey reg;
                bool value=false;
                String[] keylist = Registry.LocalMachine.GetSubKeyNames();
                //check whether software folder exists
                foreach (string keystr in keylist)
                {
                    if (keystr.Equals("SOFTWARE"))
                    {
                        value = true;
                        break;
                    }
                }
                //if not creating one
                if (value == false)
                {
                    Registry.LocalMachine.CreateSubKey("SOFTWARE");
                }
                //check for SyraRen folder exists in software folder
                value = false;
                reg = Registry.LocalMachine.OpenSubKey("SOFTWARE",true);
                keylist = reg.GetSubKeyNames();
                foreach (string keystr in keylist)
                {
                    if (keystr.Equals("SyraRen"))
                    {
                        value = true;
                        break;
                    }
                }
                //if not created one
                if (value == false)
                {
                    reg.CreateSubKey("SyraRen");
                }
                reg.Close();
                return "Created";
            }
            catch (Exception)
            {
                return "Can Not Create Registry";
            }
        }
        /// <summary>
        /// find password is exist or not in registry
        /// </summary>
        /// <returns></returns>
        public bool Find_Keys_In_Registry()
        {
            // Reports whether the value exists: GetValue returns the default 0 when it is missing,
            // Equals(0) is then true, and the result is false. A stored string never equals the
            // boxed int 0, so any stored ID gives true.
            bool value = true;
            // The same value name appears in Read_Registry and Write_Registry; all three must
            // match.
            string folderName = "311031261761424163313233335115913103125261472333131335634351018151631";
            RegistryKey reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SyraRen");
            if (reg != null)
            {
                if (reg.GetValue(folderName,0).Equals(0))
                {
                    value = false;
                }
            }
            reg.Close();
            return value;
            
        }

        public string chk_valid_Macid()
        {
            // Accepts the stored ID only if its hex decodes to 12 characters that pass the checks
            // Encryption builds: position 0 from 6 and 9, 7 from 3 and 8, 10 from 1 and 11, and 5
            // as grand_sum. Returns the decoded characters, or an empty string on any failure,
            // including a missing value or odd-length hex.
            try
            {
                string mac_id = "";
                ArrayList list = new ArrayList();
                list = Read_Registry();
                if (list.Count > 0)
                {
                    mac_id = Convert.ToString(list[0]);
                }
                int[] temp;
                int indx;
                char ch;
                temp = new int[12];
                indx = 0;
                // An empty stored string decodes to an empty string and fails the length test.
                string mac_hex = Get_hexcode_validate(mac_id);
                if (mac_hex.Length == 12)
                {
                    foreach (char a in mac_hex)
                    {
                        // Stores each character's code; Validate and grand_sum work on these
                        // codes.
                        temp[indx++] = ch = a;
                    }
                    if (!string.IsNullOrEmpty(mac_hex))
                    {
                        // Each call mirrors one sum in Encryption with the same pairing of
                        // positions.
                        if ((Validate(9, 6, 0, temp)) && (Validate(3, 8, 7, temp)) && (Validate(1, 11, 10, temp)))
                        {
                            // grand_sum skips index 5, so temp[5] never feeds its own check.
                            if (temp[5] == grand_sum(temp))
                            {
                                return mac_hex;
                            }
                        }
                    }
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// True when Get_in_range(temp[A] + temp[B]) equals temp[C]. Example: 65 + 66 = 131 reduces
        /// to 79 ('O'), so temp[C] must be 79.
        /// </summary>
        public bool Validate(int A, int B, int C, int[] temp)
        {
            if (Get_in_range(temp[A] + temp[B]) == temp[C])
                return true;
            return false;

        }
        /// <summary>
        /// Reverses Encryption's binary list: splits on commas, skips the last piece (the empty
        /// text after the trailing comma) and turns each base-2 number into one character. Example:
        /// "1000001,1000010," gives "AB".
        /// </summary>
        public string Get_Binarycode_Validate(string Binary)
        {
            string mn = Binary;
            string[] strArr = mn.Split(',');
            string bin_hex = "";
            for (int i = 0; i < strArr.Length - 1; i++)
            {
                Int64 dint = Convert.ToInt64(strArr[i], 2);
                bin_hex = bin_hex + (char)dint;
            }
            return bin_hex;
        }
        /// <summary>
        /// Turns each pair of hex digits into one character, consuming two characters per pass.
        /// Example: "4142" gives "AB". An odd length leaves one digit, and Substring(0, 2) then
        /// throws.
        /// </summary>
        public string Get_hexcode_validate(string hex_value)
        {
            string mac_id = "";
            while (hex_value.Length > 0)
            {
                mac_id = mac_id + Convert.ToChar(Convert.ToUInt32(hex_value.Substring(0, 2), 16)).ToString();
                hex_value = hex_value.Substring(2, hex_value.Length - 2);
            }
            return mac_id;
        }

        /// <summary>
        /// Check value over a 12-code array: XOR of every entry except index 5, reduced by repeated
        /// digit sums to one digit, returned as that digit's character code 48..57. Example: XOR
        /// 200 gives 2, returned as 50.
        /// </summary>
        public int grand_sum(int[] temp)
        {
            int valAssb = 0;
            int ValAssd = 0;
            int ctr;
            for (ctr = 0; ctr < temp.Length; ctr++)
            {
                if (ctr != 5)
                    valAssb = valAssb ^ temp[ctr];
            }
            //check the value(short) is greater than one
            //if yes,add the individual digits
            string strValue = valAssb.ToString();
            if (strValue.Length > 1)
            {
                do
                {
                    for (ctr = 0; ctr < strValue.Length; ctr++)
                    {
                        ValAssd = ValAssd + Convert.ToInt32(strValue[ctr].ToString());
                    }
                    strValue = ValAssd.ToString();
                    ValAssd = 0;

                } while (strValue.Length > 1);

            }

            ValAssd = Convert.ToInt32(strValue);
            // valNo holds a character code, since assigning a char to an int widens it.
            int valNo = 0;
            if (ValAssd == 0) valNo = '0';
            else if (ValAssd == 1) valNo = '1';
            else if (ValAssd == 2) valNo = '2';
            else if (ValAssd == 3) valNo = '3';
            else if (ValAssd == 4) valNo = '4';
            else if (ValAssd == 5) valNo = '5';
            else if (ValAssd == 6) valNo = '6';
            else if (ValAssd == 7) valNo = '7';
            else if (ValAssd == 8) valNo = '8';
            else if (ValAssd == 9) valNo = '9';
            return valNo;
        }
        /// <summary>
        /// Subtracts 26 until the value is 90 or less, bringing sums of two letter codes back
        /// toward letter range. Example: 131 -&gt; 105 -&gt; 79. Values at or below 90 return
        /// unchanged.
        /// </summary>
        public int Get_in_range(int c)
        {
            int a = 26;
            while (c > 90)
            {
                c -= a;
            }
            return c;
        }
        /// <summary>
        /// XORs each byte with 26 in place, so the caller's array is changed, then decodes the
        /// bytes with the system default encoding.
        /// </summary>
        public string get_xor(byte[] value)
        {
            int a = 26;
            for (int i = 0; i < value.Length; i++)
            {
                int x = a ^ value[i];
                value[i] = Convert.ToByte(x);
            }
            return System.Text.Encoding.Default.GetString(value) ?? string.Empty;
        }
        /// <summary>
        /// Returns the characters in reverse order; Read_Registry applies it to the stored value.
        /// </summary>
        public string Mac_ID_Reverse(string str)
        {
            string val = "";
            for (int i = str.Length - 1; i >= 0; i--)
                val = val + str[i];
            return val;
        }
        /// <summary>
        /// Positions 0, 10 and 7 are replaced by range-reduced sums of positions 6+9, 1+11 and 3+8,
        /// then position 5 by grand_sum, which must come last because it XORs the new values.
        /// Example: 'A' at 6 and 'B' at 9 put 79 ('O') at 0. Returns hex codes, comma-terminated
        /// binary codes and XOR-26 text; over 12 characters throws, fewer leave zeros.
        /// </summary>
        public ArrayList Encryption(string MAC_ID)
        {
            ArrayList encrypt = new ArrayList();
            char[] str = MAC_ID.ToCharArray();
            int[] temp = new int[12];
            int i = 0;
            for (i = 0; i < str.Length; i++)
            {
                temp[i] = str[i];
            }
            int x = temp[6];
            int y = temp[9];
            int z = x + y;
            // The z > 90 test only skips a call that would leave z unchanged anyway.
            if (z > 90)
                z = Get_in_range(z);
            temp[0] = z;

            x = temp[1];
            y = temp[11];
            z = x + y;
            if (z > 90)
                z = Get_in_range(z);
            temp[10] = z;

            x = temp[3];
            y = temp[8];
            z = x + y;
            if (z > 90)
                z = Get_in_range(z);
            temp[7] = z;

            temp[5] = grand_sum(temp);

            string hex_value = "";
            string hex_code = "";
            string binary_value = "";
            byte[] valAssa1 = new byte[temp.Length];
            for (i = 0; i < temp.Length; i++)
            {
                char hexV1 = (char)(temp[i]);
                hex_value = hex_value + hexV1;

                // Codes 16..255 give exactly two hex digits each, keeping the pairs aligned for
                // Get_hexcode_validate.
                string hexV2 = temp[i].ToString("X");
                hex_code = hex_code + hexV2;

                // Each binary code ends with a comma, which is why Get_Binarycode_Validate skips
                // the final empty piece.
                binary_value = binary_value + Convert.ToString((int)hexV1, 2) + ",";

                valAssa1[i] = Convert.ToByte(hexV1);
            }

            encrypt.Add(hex_code);
            encrypt.Add(binary_value);
            // get_xor changes valAssa1 in place; nothing reads that array afterward.
            encrypt.Add(get_xor(valAssa1));

            return encrypt;
        }
        public ArrayList Read_Registry()
        {
            // Returns a one-item list holding the stored value reversed, or an empty list on any
            // exception, such as a missing subkey. A missing value yields the default 0, as the
            // text "0".
            try
            {
                string folderName = "311031261761424163313233335115913103125261472333131335634351018151631";
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SyraRen");
                ArrayList macId = new ArrayList();
                macId.Add(Mac_ID_Reverse(myKey.GetValue(folderName, 0).ToString()));
                myKey.Close();
                return macId;
            }
            catch (Exception)
            {
                return new ArrayList ();
            }
        }
        public string Write_Registry(string Hex , string Binary, string XOR)
        {
            string folderName = "311031261761424163313233335115913103125261472333131335634351018151631";
            
            // Stores Hex as a string value under the fixed name and returns "true", or the
            // exception text when the subkey is absent (see Check_Keys_Exists) or not writable.
            // Read_Registry reverses this text, so chk_valid_Macid parses it reversed.
            try
            {
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SyraRen",true);
                myKey.SetValue(folderName, Hex, RegistryValueKind.String);
                myKey.Close();
                return "true";
            }
            catch (Exception ee)
            {
                return ee.Message.ToString();
            }

        }
        // To check the existence of folders in registry

        public bool Check_Registry_Folder()
        {
            // Read-only test for whether the application subkey exists under
            // HKEY_LOCAL_MACHINE\SOFTWARE; any exception gives false, and unlike Check_Keys_Exists
            // it creates nothing.
            try
            {
                RegistryKey reg;
                bool value = false;
                String[] keylist = Registry.LocalMachine.GetSubKeyNames();
                foreach (string keystr in keylist)
                {
                    if (keystr.Equals("SOFTWARE"))
                    {
                        value = true;
                        break;
                    }
                }
                reg = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                value = false;
                keylist = reg.GetSubKeyNames();
                foreach (string keystr in keylist)
                {
                    if (keystr.Equals("SyraRen"))
                    {
                        value = true;
                        break;
                    }
                }
                return value;
            }
            catch (Exception)
            {
                return false;
            }
        }

       
       
    }
}
