/*
 * Exposes the licence cache to remote clients as a marshal-by-reference object, so each call runs
 * in the server process and reads that process's static Cache state. Messages go through the
 * shared Cache instance to its observer. Licence and expiry calls create a new Cache whose
 * properties read the files again on every call.
 */
using System;
using System.Runtime.Remoting;


namespace FMEA_RemotableObjects
{
    public class FMEA_RemotableObject : System.MarshalByRefObject
    {
        public FMEA_RemotableObject()
        {
            
        }

        public void SetMessage(String message)
        {
            Cache cache = Cache.GetInstance();
            cache.MessageString = message;
        }

        public string GetProductNo()
        {             
            return Cache.ProductNo;
        }

        public int GetCU()
        {
            return Cache.ConcurrentUsers;
        }

        public string Get_NoLicencedUser()
        {
            return Cache.NoLicencedUser;
        }

        public string Get_LicenseName()
        {
            return Cache.LicenseName;
        }

        /// <summary>
        /// Passes through Cache.LicenseExpired, which returns "YES", "NO", "Invalid License" or an
        /// empty string.
        /// </summary>
        public string GetLicense()
        {
            Cache cache = new Cache();
            return cache.LicenseExpired;
        }

        public string GetDay()
        {
            Cache cache = new Cache();
            return cache.ExpiryDay;
        }

        public string GetMonth()
        {
            Cache cache = new Cache();
            return cache.ExpiryMonth;
        }

        public string GetYear()
        {
            Cache cache = new Cache();
            return cache.ExpiryYear;
        }

        public string Get_User_List()
        {
            Cache cache = new Cache();
            return cache.User_List;
        }
    }
}
