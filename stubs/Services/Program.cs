// Stand-in for three outside services, each under its own path of one HTTP server on 127.0.0.1:
//   /posapi/  the tax authority's e-receipt service PosAPI (EBarimt_Staffs): getInformation, put, sendData
//   /epos/    the bank card terminal (EPos_Kanb_Staffs): sale, settlement
//   /emd/     the Ministry of Health's e-prescription register (EMD_Staffs): receipts
// It answers with fixed made-up registration data and appends every request it gets (time, method,
// path, body) to a log file. Usage: Services <port> [log file, default services.log]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

static class Program
{
    const string RegisterNo = "0000000";
    const string BranchNo = "001";
    const string PosId = "1";

    static string logFile = "services.log";
    static int unsentBills;
    static int lotteryLeft = 1000;
    static string lastSentDate = string.Empty;
    static int batchCount;
    static decimal batchAmount;

    static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: Services <port> [log file]");
            return 2;
        }
        if (args.Length > 1)
        {
            logFile = args[1];
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("services stand-in on 127.0.0.1:" + port + ", log " + Path.GetFullPath(logFile));
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + context.Request.HttpMethod + "\t" + path + "\t" + body.Replace("\r", " ").Replace("\n", " ") + "\n");
            object answer = Answer(path, body);
            byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "{\"success\":false,\"message\":\"unknown path\"}" : JsonSerializer.Serialize(answer));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static object Answer(string path, string body)
    {
        switch (path)
        {
            case "/posapi/getInformation":
                return new
                {
                    success = true,
                    registerNo = RegisterNo,
                    branchNo = BranchNo,
                    posId = PosId,
                    extraInfo = new { countBill = unsentBills, countLottery = lotteryLeft, lastSentDate = lastSentDate }
                };
            case "/posapi/put":
                unsentBills++;
                lotteryLeft--;
                return new
                {
                    success = true,
                    billId = RegisterNo + DateTime.Now.ToString("yyyyMMddHHmmssfff") + unsentBills.ToString("D6"),
                    date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    lottery = "AA " + (10000000 + lotteryLeft)
                };
            case "/posapi/sendData":
                int sent = unsentBills;
                unsentBills = 0;
                lastSentDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                return new { success = true, errorCode = 0, message = sent + " bills sent" };
            case "/epos/sale":
                decimal amount = 0;
                try
                {
                    amount = JsonDocument.Parse(body).RootElement.GetProperty("amount").GetDecimal();
                }
                catch (Exception)
                {
                    return new { success = false, message = "amount missing" };
                }
                batchCount++;
                batchAmount += amount;
                return new { success = true, rrn = DateTime.Now.ToString("yyMMddHHmmss") + batchCount.ToString("D4"), amount = amount };
            case "/epos/settlement":
                object settled = new { success = true, count = batchCount, amount = batchAmount, message = "settled" };
                batchCount = 0;
                batchAmount = 0;
                return settled;
            case "/emd/receipts":
                int lines;
                try
                {
                    lines = JsonDocument.Parse(body).RootElement.GetArrayLength();
                }
                catch (Exception)
                {
                    return new { success = false, message = "a JSON array of lines is expected" };
                }
                return new { success = true, message = lines + " lines received" };
        }
        return null;
    }
}
