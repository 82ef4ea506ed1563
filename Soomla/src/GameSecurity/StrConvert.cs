using System;
using System.Text;
using UnityEngine;

namespace GameSecurity
{
    public class StrConvert
    {
        public const string onceKey = "biligigi_";

        public string Encrypt(string textToEncrypt)
        { //strOne
            string sEncryptText = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(onceKey + textToEncrypt));

            // onceKey is 9 bytes, a multiple of 3, so it fills exactly the first 12 Base64
            // characters, which is why a 12-character prefix is compared.
            string onceStr = sEncryptText.Substring(0, 12);
            if (onceStr == "YmlsaWdpZ2lf")
            {
                sEncryptText = sEncryptText.Replace(onceStr, "0");
            }

            // With 9+n input bytes, n mod 3 = 1 ends in "==" and becomes "uE-"; n mod 3 = 2, such
            // as two characters, ends in one "=" that becomes "kY-".
            onceStr = sEncryptText.Substring(sEncryptText.Length - 2);
            if (onceStr == "==")
            {
                sEncryptText = sEncryptText.Replace(onceStr, "uE-");
            }

            if (onceStr.Contains("="))
            {
                sEncryptText = sEncryptText.Replace("=", "kY-");
            }

            return sEncryptText;
        }

        public string Decrypt(string textToDecrypt)
        { //strOne    
            string sOutput = string.Empty;
            try
            {
                // Input shorter than three characters throws in Substring and is caught, giving an
                // empty result.
                string onceStr = textToDecrypt.Substring(0, 1);
                if (onceStr == "0")
                {
                    textToDecrypt = "YmlsaWdpZ2lf" + textToDecrypt.Substring(1);
                }

                onceStr = textToDecrypt.Substring(textToDecrypt.Length - 3);
                if (onceStr == "uE-")
                {
                    textToDecrypt = textToDecrypt.Replace(onceStr, "==");
                }

                if (onceStr.Contains("kY-"))
                {
                    textToDecrypt = textToDecrypt.Replace("kY-", "=");
                }

                sOutput = Encoding.UTF8.GetString(Convert.FromBase64String(textToDecrypt)).Replace(onceKey, string.Empty);
            }
            catch(Exception ex)
            {
                Debug.Log("Error: " + ex.Message);
                sOutput = string.Empty;
            }
            
            return sOutput;
        }

        public int DecryptToInt(string textToDecrypt)
        { //strOne
            string decryptNum = Decrypt(textToDecrypt);
            if (!CheckingNumber(decryptNum)) {
                return 0;
            }
             return int.Parse(decryptNum);
        }

        public bool CheckingNumber(string str)
        {
            int i = 0;
            return Int32.TryParse(str, out i);
        }
    }
}
