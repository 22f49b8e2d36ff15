using System;
using System.IO;
using Capful.Code;

// Calls the library as a caller would: text encryption, a signed query, and a file put in and
// looked up in object storage (the COSXML stand-in, under COSXML_ROOT or the temp folder).
internal static class Program
{
    private static void Main()
    {
        string secret = CAP_System.Encrypt("hello");
        Console.WriteLine("Encrypt: " + secret + " -> Decrypt: " + CAP_System.Decrypt(secret));

        CAP_Web_DataHandling query = new CAP_Web_DataHandling();
        query.SetValue("type", "wechat");
        query.SetValue("code", CAP_System.GetRandomString());
        Console.WriteLine(query.ToUrl() + " sign=" + query.MakeSign("key"));

        string file = Path.GetTempFileName();
        File.WriteAllText(file, "example");
        CAP_TencentYun cos = new CAP_TencentYun();
        cos.UploadFile("example/file.txt", file).Wait();
        Console.WriteLine("example/file.txt: " + cos.DoesObjectExist("example/file.txt"));
        File.Delete(file);
    }
}
