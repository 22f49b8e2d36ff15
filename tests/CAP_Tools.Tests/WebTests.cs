/*
 * Checks CAP_Web's page reads, API calls, connectivity check, avatar addresses and signed
 * parameter strings against a local HttpListener that echoes each request, and against port 1,
 * where nothing listens, for the failure paths.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Capful.Code;
using Xunit;

public class WebTests : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string address;

    /// <summary>
    /// A listener on a free local port. "/missing" answers 404; every other request gets its method,
    /// address and body back. Its host is "*" so that requests sent through it as a proxy reach it.
    /// </summary>
    public WebTests()
    {
        // Binding to port 0 lets the system choose a free port, which is read and released for the
        // HttpListener to take.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        address = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        // A background thread, so the serving loop cannot keep the test process alive.
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                // GetContext blocks until a request comes and throws once the listener is stopped
                // or closed, which ends the loop.
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }

            HttpListenerRequest request = context.Request;
            // With an empty body the echo ends in a space, which is why the expected strings for
            // GET requests end with one.
            string body = request.HttpMethod + " " + request.Url + " " + new StreamReader(request.InputStream).ReadToEnd();
            if (request.Url.AbsolutePath == "/missing")
            {
                context.Response.StatusCode = 404;
                // Url.Query keeps its leading question mark, so a=1 gives the body "没有 ?a=1".
                body = "没有 " + request.Url.Query;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    [Fact]
    public void PageTextIsRead()
    {
        Assert.Equal("GET " + address + "页 ", CAP_Web.GetWebInfo(address + "页", Encoding.UTF8));
        // Nothing listens on port 1, so a failed request is expected to give an empty string.
        Assert.Equal(string.Empty, CAP_Web.GetWebInfo("http://127.0.0.1:1/", Encoding.UTF8));
    }

    [Fact]
    public void ApiCallsSendTheirData()
    {
        Assert.Equal("POST " + address + "post {\"a\":\"值\"}", CAP_Web.PostAPI(address + "post", "{\"a\":\"值\"}"));
        Assert.Equal(string.Empty, CAP_Web.PostAPI("http://127.0.0.1:1/", "{}"));
        Assert.Equal("GET " + address + "get?a=1&b=2 ", CAP_Web.GetAPI(address + "get", "a=1&b=2"));
        // An empty query adds no question mark to the address.
        Assert.Equal("GET " + address + "get ", CAP_Web.GetAPI(address + "get", string.Empty));
        Assert.Equal("没有 ?a=1", CAP_Web.GetAPI(address + "missing", "a=1"));
    }

    [Fact]
    public void ConnectionIsCheckedThroughTheProxy()
    {
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        try
        {
            WebRequest.DefaultWebProxy = new WebProxy(address);
            // With the default proxy pointed at the listener, the check's request is answered by
            // it; after Stop it is not, and the check must report false.
            Assert.True(CAP_Web.IsConnected());
            // The listener is no tunnel, so the nickname's https host is not reached.
            Assert.Equal("网络出SUB啦！昵称获得失败啦~", CAP_Web.GetQQName("10000"));
            listener.Stop();
            Assert.False(CAP_Web.IsConnected());
        }
        finally
        {
            // The default proxy is process-wide, so it is put back for the other tests.
            WebRequest.DefaultWebProxy = proxy;
        }
    }

    [Fact]
    public void QQIconAddressesNameTheNumber()
    {
        Assert.Equal("https://q1.qlogo.cn/g?b=qq&nk=10000&s=640", CAP_Web.GetQQIcon("10000"));
        Assert.Equal("https://p.qlogo.cn/gh/123/123/100", CAP_Web.GetQQGroupIcon("123"));
    }

    [Fact]
    public void UrlAndSignLeaveOutTheSigningFields()
    {
        CAP_Web_DataHandling data = new CAP_Web_DataHandling();
        data.SetValue("type", "wechat");
        data.SetValue("code", "c1");
        data.SetValue("mch_id", "10001");
        data.SetValue("callback_url", "http://x/");
        data.SetValue("sign", "old");
        data.SetValue("empty", "");
        data.SetValue("none", null);
        Assert.True(data.IsSet("code"));
        Assert.False(data.IsSet("none"));
        Assert.Equal("c1", data.GetValue("code"));
        Assert.Equal(7, data.GetValues().Count);
        // ToUrl keeps only code and type, in key order, dropping mch_id, callback_url and sign;
        // ToUrlParams keeps every key with a non-empty value, sign included.
        Assert.Equal("code=c1&type=wechat", data.ToUrl());
        Assert.Equal("callback_url=http://x/&code=c1&mch_id=10001&sign=old&type=wechat", data.ToUrlParams());
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("code=c1&type=wechat&key=k"));
        // The sign is the uppercase hex MD5 of ToUrl's text with "&key=" and the key appended.
        Assert.Equal(BitConverter.ToString(hash).Replace("-", string.Empty), data.MakeSign("k"));
    }
}
