/*
 * Runs CAP_TencentYun through upload, existence check, download and move against the COSXML stub,
 * whose objects live under a fresh temp folder, then checks that failures throw, are reported on
 * the console and leave no files behind.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Capful.Code;
using COSXML.CosException;
using Xunit;

public class TencentYunTests
{
    [Fact]
    public async Task ObjectIsUploadedFoundDownloadedAndMoved()
    {
        string root = Path.Combine(Path.GetTempPath(), "cap_tools_" + Guid.NewGuid().ToString("N"));
        // The stub reads COSXML_ROOT every time it builds a path, so this points all objects at
        // the test's folder.
        Environment.SetEnvironmentVariable("COSXML_ROOT", root);
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured because the failure checks below look for the exception text
        // written there.
        Console.SetOut(output);
        try
        {
            Directory.CreateDirectory(root);
            string source = Path.Combine(root, "source.txt");
            File.WriteAllText(source, "内容");
            CAP_TencentYun cos = new CAP_TencentYun();

            await cos.UploadFile("dir/a.txt", source);
            Assert.Equal("对象存在", cos.DoesObjectExist("dir/a.txt"));
            await cos.Download("dir/a.txt", Path.Combine(root, "down"), "a.txt");
            Assert.Equal("内容", File.ReadAllText(Path.Combine(root, "down", "a.txt")));

            await cos.MoveObject("dir/a.txt", "dir/b.txt");
            Assert.Equal("对象不存在", cos.DoesObjectExist("dir/a.txt"));
            Assert.Equal("对象存在", cos.DoesObjectExist("dir/b.txt"));

            // A missing object makes the stub throw CosServerException before copying, so Download
            // must pass it on and create no local file.
            await Assert.ThrowsAsync<CosServerException>(() => cos.Download("dir/a.txt", Path.Combine(root, "down"), "gone.txt"));
            Assert.Contains("CosServerException: ", output.ToString());
            Assert.False(File.Exists(Path.Combine(root, "down", "gone.txt")));
            await Assert.ThrowsAsync<CosServerException>(() => cos.MoveObject("dir/a.txt", "dir/d.txt"));
            Assert.Equal("对象不存在", cos.DoesObjectExist("dir/d.txt"));
            // A missing local file gives CosClientException before anything is copied, so
            // dir/c.txt never appears.
            await Assert.ThrowsAsync<CosClientException>(() => cos.UploadFile("dir/c.txt", Path.Combine(root, "absent.txt")));
            Assert.Contains("CosException: COSXML.CosException.CosClientException", output.ToString());
            Assert.Equal("对象不存在", cos.DoesObjectExist("dir/c.txt"));
        }
        finally
        {
            Console.SetOut(console);
            Environment.SetEnvironmentVariable("COSXML_ROOT", null);
            Directory.Delete(root, true);
        }
    }
}
