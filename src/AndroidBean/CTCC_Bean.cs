/*
 * Serializable record for one CTCC billing point: CSVRead fills its public fields by matching
 * header names. CTCCBillingSDK matches SMS callbacks against feecode and treats billingtype 1 as
 * the activation item.
 */
using System;

namespace AndroidBean
{ 
    [System.Serializable]
    public class CTCC_Bean
    {
        public string feecode;
        public string productcode;
        public string buyinfo;
        public string propinfo;
        public string trigger;
        public string consumecode;

        public int billingtype = 0;
        public int billingmode = 0;
        public string billingprice;
        public string billingspar;
        public string billingcode = string.Empty;
        public string billingname = string.Empty;
    }
}
