// Stand-in for the program's web service and its database, a server that can't be had here.
// A WCF basicHttpBinding service on localhost, at the path that Form1_Load builds, with the port
// from the command line. Users, D/Os and packs come from data.xml beside it; changes live in
// memory while it runs.
using System;
using System.Data;
using System.ServiceModel;
using System.Threading;

namespace WCFService
{
    [ServiceContract(Namespace = "http://tempuri.org/"), XmlSerializerFormat]
    public interface ICS_WCF_Service
    {
        [OperationContract]
        DataTable GetUser();

        [OperationContract]
        DataTable SCALE_CH_GetDoPack(string DoNo);

        [OperationContract]
        bool SCALE_CH_Submit(string DoNo, string UserID, ref string ErrMsg);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CS_WCF_Service : ICS_WCF_Service
    {
        public const string Path = "/ZALVETIA WCF Service/ZALVETIA WCF Service.svc";
        private readonly DataSet Data = new DataSet();

        public CS_WCF_Service(string DataFile)
        {
            Data.ReadXml(DataFile);
        }

        public static ServiceHost Start(int Port, string DataFile)
        {
            var Host = new ServiceHost(new CS_WCF_Service(DataFile), new Uri("http://localhost:" + Port + Path));
            Host.AddServiceEndpoint(typeof(ICS_WCF_Service), new BasicHttpBinding(), "");
            Host.Open();
            return Host;
        }

        public static void Main(string[] args)
        {
            int Port;
            if (args.Length != 1 || !int.TryParse(args[0], out Port))
            {
                Console.Error.WriteLine("usage: WCFService.exe PORT");
                return;
            }
            Start(Port, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            Console.WriteLine("Serving localhost:" + Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public DataTable GetUser()
        {
            return Data.Tables["USER"].Copy();
        }

        public DataTable SCALE_CH_GetDoPack(string DoNo)
        {
            DataTable DT = Data.Tables["PACK"].Clone();
            DT.TableName = "DO_PACK";
            DT.Columns.Add("DO_STATUS");
            DataRow DoRow = FindDO(DoNo);
            if (DoRow == null)
            {
                DT.Rows.Add(DT.NewRow());
                DT.Rows[0]["DO_STATUS"] = "NOT_FOUND";
                return DT;
            }
            foreach (DataRow Pack in Data.Tables["PACK"].Rows)
            {
                if (Pack["DO_NO"].ToString() == DoNo)
                    DT.Rows.Add(Pack.ItemArray)["DO_STATUS"] = DoRow["DO_STATUS"];
            }
            return DT;
        }

        public bool SCALE_CH_Submit(string DoNo, string UserID, ref string ErrMsg)
        {
            DataRow DoRow = FindDO(DoNo);
            if (DoRow == null)
            {
                ErrMsg = "D/O [" + DoNo + "] Not Found.";
                return false;
            }
            if (DoRow["DO_STATUS"].ToString() != "OK")
            {
                ErrMsg = "D/O [" + DoNo + "] cannot be submitted, its status is " + DoRow["DO_STATUS"] + ".";
                return false;
            }
            DoRow["DO_STATUS"] = "SCALE_CHECK_OK";
            DoRow["CHECKED_BY"] = UserID;
            ErrMsg = "";
            return true;
        }

        private DataRow FindDO(string DoNo)
        {
            foreach (DataRow R in Data.Tables["DO"].Rows)
            {
                if (R["DO_NO"].ToString() == DoNo)
                    return R;
            }
            return null;
        }
    }
}
