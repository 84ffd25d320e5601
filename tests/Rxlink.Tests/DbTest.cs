using Xunit;

// ConnectionStr keeps its connections in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rxlink.Tests
{
    /// <summary>
    /// Points each connection of ConnectionStr at its own database of the local stand-in server
    /// (stubs/start.sh), then calls connnectsql as a caller does.
    /// </summary>
    public abstract class DbTest
    {
        public static string Cs(string db)
        {
            return "Server=127.0.0.1;Port=3306;User ID=rxlink;Password=rxlink;SslMode=none;Database=" + db;
        }

        protected DbTest()
        {
            ConnectionStr.connect_hosxp = Cs("hosxp");
            ConnectionStr.connect_hosxp2 = Cs("hosxp2");
            ConnectionStr.connect_hos_edit = Cs("hos_edit");
            ConnectionStr.connect_phar = Cs("phar");
            ConnectionStr.connect_q_seltabex = Cs("q_seltabex");
            ConnectionStr.connect_risk = Cs("risk");
            ConnectionStr.connect_db_jallevia = Cs("jallevia");
            ConnectionStr.connect_gotowin = Cs("gotowin");
            ConnectionStr.connect_kph = Cs("kph");
            ConnectionStr.connect_me = Cs("me");
            ConnectionStr.connect_inter = Cs("inter");
            ConnectionStr.connnectsql();
            // connnectsql names a fixed server for dhdc; point it at this machine instead.
            ConnectionStr.strcon_dhdc = Cs("dhdc");
        }
    }
}
