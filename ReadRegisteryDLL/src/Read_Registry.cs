using System;
using System.Configuration;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Collections;

namespace ReadRegisteryDLL
{
    public class Read_Registry
    {
        public static string str_DemoMSG = "";
        public static string str_SystemClockMSG = "";
        public static bool RegistryEntry_Present = false;
        string securityParameter = "CHANGE_ME_SECURITY_PARAMETER";

        public bool Read_RegistryEntries(string Product_Name, int valid_days,string securityParameterForDLL)
        {
            bool IsValidSoftware = true;
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    string subkey = "";

                    string KeyBoardLayout_subkey = "";
                    string KeyboardLayout_keyvalue = "";
                    string keyvalue = "";

                    string Key_value = "";

                    int demo_days = 0;
                    string SWKay_value = "";

                    string HKCU_Path = "";
                    double d = 0.0;

                    if (Product_Name == "cEZero")
                    {
                        HKCU_Path = "C8HKB";
                        SWKay_value = "cEZero";
                        Key_value = "98509547149031289043290128312890312906";
                        subkey = "ce0";
                    }
                    else if (Product_Name == "FMEA Executive 6")
                    {
                        HKCU_Path = "G8AKD";
                        SWKay_value = "FMEA6";
                        Key_value = "98253283903219441901128904128201380502";
                        subkey = "fmea6";
                    }
                    else if (Product_Name == "SPC WorkBench 6")
                    {
                        HKCU_Path = "A6KKB";
                        SWKay_value = "SPCWB6";
                        Key_value = "98220313279802450276656461346125447321";
                        subkey = "SPCWB6";
                    }
                    else if (Product_Name == "Nautilus2012")
                    {
                        HKCU_Path = "N8TTB";
                        SWKay_value = "Nautilus2010";
                        Key_value = "98608353893219041901328904128901320900";
                        subkey = "Nautilus2010";
                    }
                    else if (Product_Name == "Process Capability Wizard")
                    {
                        HKCU_Path = "N8HKB";
                        SWKay_value = "Non-Normal Process Capability Evaluator";
                        Key_value = "98221223219631546024464468276125535567";
                        subkey = "nnPC";
                    }
                    else if (Product_Name == "ProMSA4 .net")
                    {
                        HKCU_Path = "P9PKB";
                        SWKay_value = "ProMSA";
                        Key_value = "98223071239631513724501468274125585102";
                        subkey = "promsa";
                    }

                    RegistryKey mCurrentUser = Registry.Users.OpenSubKey(".Default");
                    RegistryKey loSubKey = mCurrentUser.OpenSubKey("Keyboard Layout");
                    if (loSubKey != null)
                    {
                        String[] subkeynames = loSubKey.GetValueNames();
                        if (subkeynames != null)
                        {
                            for (int i = 0; i < subkeynames.Length; i++)
                            {
                                if (subkeynames[i] == HKCU_Path)
                                {
                                    KeyBoardLayout_subkey = subkeynames[i];
                                    d = Convert.ToDouble(loSubKey.GetValue(HKCU_Path));
                                    DateTime dateTime = DateTime.FromOADate(d);
                                    KeyboardLayout_keyvalue = dateTime.ToShortDateString();
                                    break;
                                }
                                else
                                {
                                    KeyboardLayout_keyvalue = "";
                                }
                            }
                        }

                    }

                    string swDateLMpath = "";
                    RegistryKey lmcSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Symphony");
                    RegistryKey lmKey = lmcSubKey.OpenSubKey(subkey);
                    if (lmKey != null)
                    {
                        String[] lmsubkeynames = lmKey.GetValueNames();
                        if (lmsubkeynames != null)
                            for (int i = 0; i < lmsubkeynames.Length; i++)
                            {
                                if (lmsubkeynames[i] == SWKay_value)
                                {
                                    swDateLMpath = lmsubkeynames[i];
                                    break;
                                }
                            }
                    }
                    string swDateCUpath = "";
                    RegistryKey CUCSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer");
                    RegistryKey CUSubKey = CUCSubKey.OpenSubKey("TemplateRegistry");
                    if (CUSubKey != null)
                    {
                        String[] CUsubkeynames = CUSubKey.GetValueNames();
                        if (CUsubkeynames != null)
                            for (int i = 0; i < CUsubkeynames.Length; i++)
                            {
                                if (CUsubkeynames[i] == Key_value)
                                {
                                    swDateCUpath = CUsubkeynames[i];

                                    break;
                                }
                            }
                    }

                    if (KeyboardLayout_keyvalue == "")
                    {
                        if (swDateLMpath == "" && swDateCUpath == "")
                        {
                            KeyboardLayout_keyvalue = "";
                            Read_Registry.RegistryEntry_Present = false;
                        }

                        return IsValidSoftware;

                    }
                    else
                    {
                        if (swDateLMpath != "" && swDateCUpath != "" && KeyboardLayout_keyvalue != "")
                        {

                            DateTime time = DateTime.Now;         // Use current time
                            TimeSpan span = new TimeSpan();
                            span = time.Subtract(Convert.ToDateTime(KeyboardLayout_keyvalue));
                            int value = span.Days;

                            if (value < 0)
                            {
                                Read_Registry.str_SystemClockMSG = "Check System Clock";
                                Read_Registry.RegistryEntry_Present = true;
                                return IsValidSoftware;
                            }

                            demo_days = valid_days - value;
                            if (demo_days == 1)
                            {
                                Read_Registry.str_DemoMSG = "Demo expires in 1 day.";
                                IsValidSoftware = false;
                            }
                            else if (demo_days == 0)
                            {
                                Read_Registry.str_DemoMSG = "It's a last day to evaluate the software!";
                                IsValidSoftware = false;
                            }
                            else if (demo_days <= valid_days && demo_days > 0)
                            {

                                Read_Registry.str_DemoMSG = "Demo expires in " + demo_days.ToString() + " days";
                                IsValidSoftware = false;

                            }
                            else if (demo_days < 0)
                            {
                                Read_Registry.str_DemoMSG = "Demo has expired.";
                                IsValidSoftware = true;
                            }
                            Read_Registry.RegistryEntry_Present = true;
                            return IsValidSoftware;

                        }
                        else
                        {
                            return IsValidSoftware;
                        }
                    }

                }
                else
                {

                    MessageBox.Show("Dll is secure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return IsValidSoftware;
                }
            }
            catch (Exception)
            {

                MessageBox.Show("Exception");
                return IsValidSoftware;
            }
        }

        public void Create_Registry_Entries(DateTime date, string key1, string key2, string key3, string SWNameKey,string securityParameterForDLL)
        {
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    RegistryKey RegisteryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Symphony", true);
                    RegistryKey RegisteryTempSubKey = RegisteryKey.CreateSubKey(SWNameKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    Double date1 = Math.Floor(Convert.ToDouble(date.ToOADate()));
                    RegisteryTempSubKey.SetValue(key1, Math.Floor(date1), RegistryValueKind.DWord);
                    RegisteryTempSubKey.Close();

                    RegistryKey registryKeyCU = Microsoft.Win32.Registry.Users.OpenSubKey(".Default", true);
                    RegistryKey subKeyCU = registryKeyCU.OpenSubKey("Keyboard Layout", true);
                    Double dateVal1 = Math.Floor(Convert.ToDouble(date.ToOADate()));
                    subKeyCU.SetValue(key2, Math.Floor(dateVal1), RegistryValueKind.DWord);

                    subKeyCU.Close();

                    RegistryKey RegisteryKeyLM = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer", true);
                    RegistryKey RegisteryTempSubKeyLM = RegisteryKeyLM.OpenSubKey("TemplateRegistry", true);
                    Double dateVal = Math.Floor(Convert.ToDouble(date.ToOADate()));
                    RegisteryTempSubKeyLM.SetValue(key3, Math.Floor(dateVal), RegistryValueKind.DWord);
                    RegisteryTempSubKeyLM.Close();
                }
                else
                {
                    MessageBox.Show("Dll is sucure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
          
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void Delete_Registry_Entries(string key1, string key2, string key3, string SWNameKey, string securityParameterForDLL)
        {
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    RegistryKey RegisteryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Symphony");
                    RegistryKey RegisteryTempSubKey = RegisteryKey.OpenSubKey(SWNameKey, true);

                    if (RegisteryTempSubKey != null)
                    {
                        var Values1 = RegisteryTempSubKey.GetValueNames();

                        if (Values1 != null)
                            foreach (var s in Values1)
                            {

                                if (s == key1)
                                {
                                    RegisteryTempSubKey.DeleteValue(key1, false);
                                }
                            }
                    }


                    RegistryKey subKeyCU = Registry.Users.OpenSubKey(@".Default\Keyboard Layout", true);
                    if (subKeyCU != null)
                    {
                        var Values2 = subKeyCU.GetValueNames();
                        if (Values2 != null)
                            foreach (var s in Values2)
                            {
                                if (s == key2)
                                {
                                    subKeyCU.DeleteValue(key2, false);
                                }
                            }
                    }


                    RegistryKey RegisteryTempSubKeyLM = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\TemplateRegistry", true);
                    if (RegisteryTempSubKeyLM != null)
                    {
                        var Values3 = RegisteryTempSubKeyLM.GetValueNames();

                        if (Values3 != null)
                            foreach (var s in Values3)
                            {
                                if (s == key3)
                                {
                                    RegisteryTempSubKeyLM.DeleteValue(key3, false);
                                }
                            }
                    }
                }
                else
                {
                    MessageBox.Show("Dll is sucure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (System.Security.SecurityException)
            {
                MessageBox.Show("You do not have sufficient privileges to run demo extension utility." +
                    "To run this utility, right click on the " + SWNameKey + " Extension Utility" + " and " +
                    "choose 'Run as administrator'.", SWNameKey + " Extension Utility");
            }
            catch (ArgumentException )
            {
            }
            catch (UnauthorizedAccessException )
            {
                MessageBox.Show("You do not have sufficient privileges to run demo extension utility." +
              "To run this utility, right click on the " + SWNameKey + " Extension Utility" + " and " +
              "choose 'Run as administrator'.", SWNameKey + " Extension Utility");
            }

        }
        public ArrayList GetKeyDate(string key_value, string subkey, string subkey1, string key, string securityParameterForDLL)
        {
            ArrayList arrayDate = new ArrayList();
            string KeyboardLayout_keyvalue = "";

            string intalledKeyTime = "";
            double d = 0.0;
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    RegistryKey mCurrentUser = Registry.Users.OpenSubKey(".Default");
                    RegistryKey loSubKey = mCurrentUser.OpenSubKey("Keyboard Layout");
                    if (loSubKey != null)
                    {
                        string[] subkeynames = loSubKey.GetValueNames();
                        for (int i = 0; i < subkeynames.Length; i++)
                        {
                            if (subkeynames[i] == subkey)
                            {

                                intalledKeyTime = subkeynames[i];
                                d = Convert.ToDouble(loSubKey.GetValue(subkey));
                                DateTime dateTime = DateTime.FromOADate(d);
                                KeyboardLayout_keyvalue = dateTime.ToShortDateString();
                                break;
                            }
                            else
                            {
                                KeyboardLayout_keyvalue = "";
                            }
                        }

                    }
                    string swDateLMpath = "";
                    RegistryKey lmcSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Symphony");

                    RegistryKey lmKey = lmcSubKey.OpenSubKey(key);
                    if (lmKey != null)
                    {
                        string[] lmsubkeynames = lmKey.GetValueNames();
                        for (int i = 0; i < lmsubkeynames.Length; i++)
                        {
                            if (lmsubkeynames[i] == key_value)
                            {
                                swDateLMpath = lmsubkeynames[i];
                                break;
                            }
                        }
                    }


                    string swDateCUpath = "";
                    RegistryKey CUCSubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer");
                    RegistryKey CUSubKey = CUCSubKey.OpenSubKey("TemplateRegistry");
                    if (CUSubKey != null)
                    {
                        String[] CUsubkeynames = CUSubKey.GetValueNames();
                        for (int i = 0; i < CUsubkeynames.Length; i++)
                        {
                            if (CUsubkeynames[i] == subkey1)
                            {
                                swDateCUpath = CUsubkeynames[i];
                                break;
                            }
                        }

                    }
                    if (KeyboardLayout_keyvalue == "")
                    {
                        if (swDateLMpath == "" && swDateCUpath == "")
                        {
                            KeyboardLayout_keyvalue = "";
                        }
                    }
                    arrayDate.Add(KeyboardLayout_keyvalue);
                    arrayDate.Add(intalledKeyTime);
                    arrayDate.Add(swDateLMpath);
                    arrayDate.Add(swDateCUpath);
                    if (loSubKey != null)
                    {
                        arrayDate.Add(loSubKey.Name);
                    }
                    if (lmKey != null)
                    {
                        arrayDate.Add(lmKey.Name);
                    }
                    if (CUSubKey != null)
                    {
                        arrayDate.Add(CUSubKey.Name);
                    }
                    return arrayDate;
                }
                else
                {
                    MessageBox.Show("Dll is sucure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return arrayDate;
                }
            }
            catch (Exception d1)
            {
                MessageBox.Show(d1.ToString());
                return arrayDate;
            }
        }

        public string Decrypt(string cipherString, bool useHashing, string securityParameterForDLL)
        {
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    byte[] keyArray;
                    byte[] toEncryptArray = Convert.FromBase64String(cipherString);

                    System.Configuration.AppSettingsReader settingsReader =
                                                        new AppSettingsReader();
                    string key = "CHANGE_ME_SECURITY_PARAMETER";

                    if (useHashing)
                    {
                        //if hashing was used get the hash code with regards to your key
                        MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                        keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                        //release any resource held by the MD5CryptoServiceProvider

                        hashmd5.Clear();
                    }
                    else
                    {
                        //if hashing was not implemented get the byte code of the key
                        keyArray = UTF8Encoding.UTF8.GetBytes(key);
                    }

                    TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                    //set the secret key for the tripleDES algorithm
                    tdes.Key = keyArray;
                    //mode of operation. there are other 4 modes. 
                    //We choose ECB(Electronic code Book)
                    tdes.Mode = CipherMode.ECB;
                    //padding mode(if any extra byte added)

                    tdes.Padding = PaddingMode.PKCS7;

                    ICryptoTransform cTransform = tdes.CreateDecryptor();
                    byte[] resultArray = cTransform.TransformFinalBlock(
                                         toEncryptArray, 0, toEncryptArray.Length);
                    //Release resources held by TripleDes Encryptor                
                    tdes.Clear();

                    return UTF8Encoding.UTF8.GetString(resultArray);
                }
                else
                {
                    MessageBox.Show("Dll is sucure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
                }

            }
            catch (Exception )
            {
                return null;
            }
        }


     public string ReadFromFile(string file_name, string securityParameterForDLL)
     {
            string month, day, year, delimiter_hyphen,  delimiter, demoDate , hh,mm,ss;
            string GenDemoDate = "";
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    string path = AppDomain.CurrentDomain.BaseDirectory;
                    string filePath = path + file_name + ".dat";
                    TextReader reader = new StreamReader(filePath);
                    string s = reader.ReadToEnd();
                    reader.Close();
                    string strDate = Decrypt(s, true, securityParameter);
                    if (strDate == null || strDate.Length < 17)
                    {
                        MessageBox.Show("File is Corrupted");
                        return null;
                    }
                    char[] td = strDate.ToCharArray();

                    month = td[2].ToString();
                    day = td[16].ToString();
                    delimiter_hyphen = td[9].ToString();
                    delimiter = td[3].ToString();
                    hh = td[7].ToString();
                    mm = td[13].ToString();
                    ss = td[8].ToString();
                    demoDate = td[11].ToString();
                    GenDemoDate = hh + mm + ss + demoDate + "-" + delimiter_hyphen + delimiter + "-" + month + day;
                    DateTime dt = DateTime.Parse(GenDemoDate);
                    
                    return dt.ToString();
                }
                else
                {
                    MessageBox.Show("Dll is sucure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("File is Corrupted");
                return null;
            }
            catch(FileLoadException)
            {
                MessageBox.Show("Error ! Loading File");
                return null;
            }
            
            catch (FileNotFoundException)
            {
                MessageBox.Show("Error ! File Not Found");
                return null;
            }
            finally
            { }
     }


        public string Encrypt(string toEncrypt, bool useHashing, string securityParameterForDLL)
        {
            try
            {
                if (securityParameterForDLL.Equals(securityParameter))
                {
                    byte[] keyArray;
                    byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

                    System.Configuration.AppSettingsReader settingsReader =
                                                        new AppSettingsReader();
                    string key = "CHANGE_ME_SECURITY_PARAMETER";

                    if (useHashing)
                    {
                        //if hashing was used get the hash code with regards to your key
                        MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                        keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                        //release any resource held by the MD5CryptoServiceProvider

                        hashmd5.Clear();
                    }
                    else
                        //if hashing was not implemented get the byte code of the key
                        keyArray = UTF8Encoding.UTF8.GetBytes(key);

                    TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                    //set the secret key for the tripleDES algorithm
                    tdes.Key = keyArray;
                    //mode of operation. there are other 4 modes. 
                    //We choose ECB(Electronic code Book)
                    tdes.Mode = CipherMode.ECB;
                    //padding mode(if any extra byte added)
                    tdes.Padding = PaddingMode.PKCS7;

                    ICryptoTransform cTransform = tdes.CreateEncryptor();
                    //transform the specified region of bytes array to resultArray
                    byte[] resultArray =
                      cTransform.TransformFinalBlock(toEncryptArray, 0,
                      toEncryptArray.Length);
                    //Release resources held by TripleDes Encryptor
                    tdes.Clear();
                    //Return the encrypted data into unreadable string format
                    return Convert.ToBase64String(resultArray, 0, resultArray.Length);

                }
                else
                {
                    MessageBox.Show("Dll is sucure so can not access dll without secure parameter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

    }
}
