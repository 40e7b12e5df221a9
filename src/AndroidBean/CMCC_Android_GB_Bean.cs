/*
 * Two serializable records, one for CMCC_GB_Bean and one for CMCC_MM_Bean, each describe a single
 * billing point by type, mode, price, reward string, code and display name; CmBillingAndroidSDK
 * and CMCC_MMSDK keep lists of them and look them up by billingcode.
 */
using UnityEngine;

namespace AndroidBean
{
    [System.Serializable]
    public class CMCC_GB_Bean
    {
        public int billingtype = 0;
        public int billingmode = 0;
        public string billingprice;
        public string billingspar;
        public string billingcode = string.Empty;
        public string billingname = string.Empty;

    }

    [System.Serializable]
    public class CMCC_MM_Bean
    {
        public int billingtype = 0;
        public int billingmode = 0;
        public string billingprice;
        public string billingspar;
        public string billingcode = string.Empty;
        public string billingname = string.Empty;
    }

}
