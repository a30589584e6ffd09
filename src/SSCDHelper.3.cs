using System;
using System.Security.Cryptography;
using System.Text;

namespace DorriDor
{
  public class SSCDHelper
  {
   
      private const string separator = "-";
    
      public static string GetMd5Sum(string[] str)
      {
        string str1 = string.Join(string.Empty, str);
        return SSCDHelper.GetMd5Sum(str1);
      }

      public static string GetMd5Sum(string str)
      {
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        string md5Sum;
        using (MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider())
        {
          md5Sum = BitConverter.ToString(((HashAlgorithm) md5CryptoServiceProvider).ComputeHash(bytes)).Replace("-", string.Empty);
          
        }
        return md5Sum;
      }


  }
}
