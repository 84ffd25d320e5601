/*
 * Static helpers for a WinForms program that read and write several MySQL databases and one Access
 * file. Other code fills the connect_* fields, and connnectsql copies them into the strcon* fields
 * that the query helpers read, so connnectsql must run before any query. Each helper opens its own
 * connection, runs the given SQL and closes it. Most synchronous DataTable helpers return null on
 * failure after a message box or a console write, while the reader helpers hand an open reader to
 * the caller. addsql echoes SQL to the console when sqllist is true, and the parameterized and
 * async variants take parameters as a name/value dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySqlConnector;

public class ConnectionStr {
    /// <summary>
    /// Raw connection strings supplied by other code; the query helpers never read these directly,
    /// only the strcon* copies made in connnectsql.
    /// </summary>
    public static string connect_hosxp;
    public static string connect_hosxp2;
    public static string connect_hos_edit;
    public static string connect_phar;
    public static string connect_q_seltabex;
    public static string connect_risk;
    public static string connect_db_jallevia;
    public static string connect_gotowin;
    public static string connect_kph;
    /// <summary>
    /// Connection strings the helpers actually read; each is assigned only in connnectsql, so all
    /// are null until it runs.
    /// </summary>
    public static string strcon;
    public static string strcon2;
    public static string strcon_intra;
    public static string strcon_edit;
    public static string strcon_q_seltabex;
    public static string strcon_risk;
    public static string strcon_jallevia;
    public static string strcon_access;
    public static string strcon_kph;
    public static string strcon_gotowin;
    public static string strcon_dhdc;
    public static string connect_me;
    public static string strconme;
    public static string connect_inter;
    public static string strconinter;
    /// <summary>
    /// Result of testconnectmysqldhdc: true only when its last attempt opened the strcon_dhdc
    /// connection.
    /// </summary>
    public static bool dhdcconn;
    /// <summary>
    /// When true, addsql writes every SQL string passed to it to the console.
    /// </summary>
    public static bool sqllist;
    string p = System.IO.Directory.GetCurrentDirectory();

    /// <summary>
    /// Resets dhdcconn to false before trying, so any exception or a state other than Open leaves
    /// it false. It uses strcon_dhdc, so call it after connnectsql.
    /// </summary>
    public static void testconnectmysqldhdc() {
        dhdcconn = false;

        try {
            MySqlConnection myDB = new MySqlConnection(strcon_dhdc);
            myDB.Open();
            if (myDB.State == ConnectionState.Open) {
                dhdcconn = true;
            }
            myDB.Close();
        }
        catch {
            dhdcconn = false;
        }
    }


    /// <summary>
    /// Builds a connection string from the four values with SSL turned off and reports only whether
    /// Open succeeds; any exception gives false. The finally block closes an open connection, and
    /// the using block then disposes it.
    /// </summary>
    public static bool chkmysql(string server, string db, string username, string password) {
        string connectionString = "Server=" + server + ";Database=" + db + ";User ID=" + username + ";Password=" + password + ";SslMode=none;";

        using (var connection = new MySqlConnection(connectionString)) {
            try {
                connection.Open();
                return true;
            }
            catch (System.Exception) {
                return false;
            }
            finally {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }
    }
    /// <summary>
    /// Copies each connect_* value into its strcon* field. A later change to a connect_* field has
    /// no effect on queries until this runs again.
    /// </summary>
    public static void connnectsql() {
        strcon = connect_hosxp;
        strcon2 = connect_hosxp2;
        strcon_intra = connect_phar;
        strconme =  connect_me;
        strconinter = connect_inter;
        strcon_edit = connect_hos_edit;
        strcon_q_seltabex = connect_q_seltabex;
        strcon_risk = connect_risk;
        strcon_jallevia = connect_db_jallevia;
        strcon_kph = connect_kph;
        strcon_gotowin = connect_gotowin;
        // These two strings are fixed here rather than copied from a connect_* field, so outside
        // configuration does not change them.
        strcon_dhdc = "server=203.0.113.20;user=<DB_USER>;database=dataforme;password=<DB_PASSWORD>";
        strcon_access = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\Users\someuser\Desktop\att2000.mdb";
    }
    /// <summary>
    /// Returns the first column of the first row from the strcon database as text. Every failure is
    /// swallowed and gives an empty string.
    /// </summary>
    public static string hosxp_scalar(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
        string strResult = "";
        try {
            objConn.Open();

            // ExecuteScalar returns null when there are no rows, so ToString throws and the catch
            // leaves the empty string. A SQL NULL comes back as DBNull, whose text is also empty,
            // so no rows, NULL and an error all look the same to the caller.
            strResult = objCmd.ExecuteScalar().ToString();

        }
        catch (Exception) {

        }
        finally {
            objConn.Close();
        }
        return strResult;
    }
    /// <summary>
    /// Scalar read against strcon_intra. An empty result is checked for null explicitly instead of
    /// being caught, and errors still return an empty string.
    /// </summary>
    public static string phar_scalar(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon_intra);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
        string strResult = "";
        try {
            objConn.Open();
            object result = objCmd.ExecuteScalar();
            if (result == null) {
            }
            else {
                strResult = result.ToString();
            } 

            objConn.Close();
        }
        catch (Exception) {
            objConn.Close();
        }
        return strResult;
    }
    /// <summary>
    /// Non-query against strcon_intra. The message with the SQL text appears only when
    /// ExecuteNonQuery returns -1, so a statement affecting zero rows passes silently. Exceptions
    /// end in a generic box, and the caller gets neither a return value nor an exception in either
    /// case.
    /// </summary>
    public static void ins_phar(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon_intra);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
        try {

            objConn.Open();
            int rows = objCmd.ExecuteNonQuery();
            if (rows == -1) {
                System.Windows.Forms.MessageBox.Show("บันทึกไม่สำเร็จ" + System.Environment.NewLine + sql);
            }

            objConn.Close();
        }
        catch (Exception) {
           objConn.Close();
           System.Windows.Forms.MessageBox.Show("SQL Error db_phar ");
        }
    }
    /// <summary>
    /// Same steps, messages and error handling as ins_phar.
    /// </summary>
    public static void ins_phar_time(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon_intra);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
        try {

            objConn.Open();
            int rows = objCmd.ExecuteNonQuery();
            if (rows == -1) {
               System.Windows.Forms.MessageBox.Show("บันทึกไม่สำเร็จ" + System.Environment.NewLine + sql);
            }
            objConn.Close();
        }
        catch (Exception) {
            objConn.Close();

            System.Windows.Forms.MessageBox.Show("SQL Error db_phar ");
        }
    }
    /// <summary>
    /// Shows the success box for any count other than -1, zero included.
    /// </summary>
    public static void ins_phar_ok(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon_intra);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
      
        // There is no catch, so a connection or SQL error propagates to the caller; the finally
        // block still closes the connection.
        try {
            objConn.Open();
            int rows = objCmd.ExecuteNonQuery();
            if (rows == -1) {
                System.Windows.Forms.MessageBox.Show("บันทึกไม่สำเร็จ" + System.Environment.NewLine + sql);
            }
            else
                System.Windows.Forms.MessageBox.Show("บันทึกเรียบร้อย");
        }
        finally {
            objConn.Close();
        }
      
    }
    /// <summary>
    /// Only exactly one affected row counts as success. For example, an UPDATE whose WHERE matches
    /// 0 or 3 rows shows the message with the SQL.
    /// </summary>
    public static void upd_phar(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon_intra);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
        // No catch: errors propagate to the caller, and the finally block closes the connection.
        try {
            objConn.Open();
            int rows = objCmd.ExecuteNonQuery();
            if (rows != 1) {
                System.Windows.Forms.MessageBox.Show("บันทึกไม่สำเร็จ" + System.Environment.NewLine + sql);
            }
        }
        finally {
            objConn.Close();
        }
    }
    /// <summary>
    /// Same exactly-one-row rule as upd_phar, but the message leaves out the SQL. With no catch,
    /// errors reach the caller after finally closes the connection.
    /// </summary>
    public static void del_phar(string sql) {
        MySqlConnection objConn = new MySqlConnection(strcon_intra);
        MySqlCommand objCmd = new MySqlCommand(sql, objConn);
        addsql(sql);
        try {
            objConn.Open();
            int rows = objCmd.ExecuteNonQuery();
            if (rows != 1) {
                System.Windows.Forms.MessageBox.Show("บันทึกไม่สำเร็จ");
            }
        }
        finally {
            objConn.Close();
        }
    }
    /// <summary>
    /// Fills a table from the Access file in strcon_access through the Jet OLE DB provider. The SQL
    /// is not passed to addsql.
    /// </summary>
    public static DataTable execute_att(string sql) {
        OleDbDataAdapter objAdapter = null;
        OleDbConnection objConn = new OleDbConnection();
        DataTable dt = new DataTable();
       
        try {
            objConn.ConnectionString = strcon_access;
            objConn.Open();
            objAdapter = new OleDbDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            // On failure the catch closes the connection, and callers receive null instead of an
            // empty table, so they must check for null.
            objConn = null;
            return dt;
        }
        catch (Exception) {
            objConn.Close();
            dt = null;
            return dt;
        }
    }
    public static void addsql(string sql)
    {
      if(sqllist == true)
      {  
            Console.WriteLine(sql);
      }
    }
        /// <summary>
        /// Main query helper for the strcon database. An empty result is an empty table, not null;
        /// null means an error, after a box showing the full exception text.
        /// </summary>
        public static DataTable executsql(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql);
        try {
            objConn.ConnectionString = strcon;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception an) {
            objConn.Close();
            MessageBox.Show("SQL Error db hosxp \n " + an.ToString());
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Same pattern against strcon_gotowin; the error box carries no exception details.
    /// </summary>
    public static DataTable execut_gotowin(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql);
        try {
            objConn.ConnectionString = strcon_gotowin;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception) {
            objConn.Close();
            MessageBox.Show("SQL Error db gotowin ");
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Same pattern against strcon_kph. A failure shows no message and writes no log, so the
    /// returned null is the only sign of an error.
    /// </summary>
    public static DataTable execut_kph(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql);
        try {
            objConn.ConnectionString = strcon_kph;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception) {
            objConn.Close();

            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Same pattern against strcon_dhdc, without addsql. testconnectmysqldhdc probes the same
    /// connection string, so dhdcconn shows whether this server was reachable at the last check.
    /// </summary>
    public static DataTable execute_dhdc(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
  
        try {
            objConn.ConnectionString = strcon_dhdc;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception) {
            objConn.Close();
            MessageBox.Show("SQL Error ");
            dt = null;
            return dt;
        }
    }


    /// <summary>
    /// Against strcon_edit. On error it shows a box and writes the exception to the console before
    /// returning null.
    /// </summary>
    public static DataTable executsql_edit(string sql)
    {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql);
        try
        {
            objConn.ConnectionString = strcon_edit;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception an)
        {
            objConn.Close();
            MessageBox.Show("SQL Error db hosxp_edit");
            Console.Write(an.ToString());
            dt = null;
            return dt;
        }
    }

    
    /// <summary>
    /// Against strcon_q_seltabex, without addsql. Errors go only to the console, and the result is
    /// null.
    /// </summary>
    public static DataTable execut_q_seltabex(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        try {
            objConn.ConnectionString = strcon_q_seltabex;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception an)  
        {
            objConn.Close();
            Console.Write(an.ToString());
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Against strconinter, with the echo. Errors are reported only on the console, and the result
    /// is null.
    /// </summary>
    public static DataTable execut_internet(string sql)
    {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql);
        try
        {
            objConn.ConnectionString = strconinter;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception an)
        {
            objConn.Close();
            Console.Write(an.ToString());
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Against strcon_risk, without addsql; shows a generic box and returns null on error.
    /// </summary>
    public static DataTable executsql_risk(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        try {
            objConn.ConnectionString = strcon_risk;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception) {
            objConn.Close();
            MessageBox.Show("SQL Error ");
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Against strcon_jallevia; same handling as executsql_risk.
    /// </summary>
    public static DataTable executsql_jallevia(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        try {
            objConn.ConnectionString = strcon_jallevia;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception) {
            objConn.Close();
            MessageBox.Show("SQL Error ");
            dt = null;
            return dt;
        }
    }

    /// <summary>
    /// Against strconme, with the echo. Errors are written only to the console, and the result is
    /// null.
    /// </summary>
    public static DataTable executme(string sql)
    {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql);
        try
        {
            objConn.ConnectionString = strconme;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception an )
        {
            objConn.Close();
            Console.Write(an.ToString());
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Against strcon2, without addsql. Errors go to both the console and a generic box.
    /// </summary>
    public static DataTable executsql_hos2(string sql) {
        MySqlDataAdapter objAdapter = null;
        MySqlConnection objConn = new MySqlConnection();
        DataTable dt = new DataTable();
        try {
            objConn.ConnectionString = strcon2;
            objConn.Open();
            objAdapter = new MySqlDataAdapter(sql, objConn);
            objAdapter.Fill(dt);
            objConn.Close();
            objConn = null;
            return dt;

        }
        catch (Exception an) {
            objConn.Close();
            Console.Write(an.ToString());
            MessageBox.Show("SQL Error ");
            dt = null;
            return dt;
        }
    }
       

    /// <summary>
    /// Against strcon_intra, with the echo and a box carrying the full exception text.
    /// </summary>
    public static DataTable executsql_intra(string sql_i) {
        MySqlDataAdapter oDA = null;
        MySqlConnection oConn = new MySqlConnection();
        DataTable dt = new DataTable();
        addsql(sql_i);
        try {

            oConn.ConnectionString = strcon_intra;
            oConn.Open();
            oDA = new MySqlDataAdapter(sql_i,oConn);
            oDA.Fill(dt);
            oConn.Close();
            oConn = null;
            return dt;

        }
        catch (Exception an) {
            oConn.Close();
            Console.Write(an.ToString());
            MessageBox.Show("SQL Error db phar \n " + an.ToString());
            dt = null;
            return dt;
        }
    }
    /// <summary>
    /// Same database as executsql_intra, but without the echo and with a generic error message.
    /// </summary>
    public static DataTable executsql_intra2(string sql_i) {
        MySqlDataAdapter oDA = null;
        MySqlConnection oConn = new MySqlConnection();
        DataTable dt = new DataTable();
        try {

            oConn.ConnectionString = strcon_intra;
            oConn.Open();
            oDA = new MySqlDataAdapter(sql_i, oConn);
            oDA.Fill(dt);
            oConn.Close();
            oConn = null;
            return dt;

        }
        catch (Exception an) {
            oConn.Close();
            Console.Write(an.ToString());
            MessageBox.Show("SQL Error xx ");
            dt = null;
            return dt;
        }
    }

    public static string sqltest = "";

    /// <summary>
    /// Returns an open reader on strcon, and each given parameter is added to the command as it is.
    /// If Open or ExecuteReader throws, the exception reaches the caller.
    /// </summary>
    public static MySqlDataReader HosxpReader(string sql, MySqlParameter[] parameters = null) {
        addsql(sql);
        MySqlConnection Conn = new MySqlConnection(strcon);
        MySqlCommand Cmd = new MySqlCommand(sql, Conn);
        if (parameters != null) {
            foreach (MySqlParameter p in parameters) {
                Cmd.Parameters.Add(p);
            }
        }
        Conn.Open();
        // CloseConnection ties the connection to the reader, so the caller must close or dispose
        // the reader to release the connection.
        MySqlDataReader dr = Cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return dr;
    }
    /// <summary>
    /// Same as HosxpReader, but the command takes no parameters.
    /// </summary>
    public static MySqlDataReader HosxpReadernew(string sql) {
        addsql(sql);
        MySqlConnection Conn = new MySqlConnection(strcon);
        MySqlCommand Cmd = new MySqlCommand(sql, Conn);
        Conn.Open();
        MySqlDataReader dr = Cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return dr;
    }
    /// <summary>
    /// Reader on strcon_intra. Passing any parameter array, even an empty one, makes the command a
    /// stored procedure, so sql must then be a procedure name; with null it runs as plain SQL text.
    /// </summary>
    public static MySqlDataReader PharReader(string sql, MySqlParameter[] parameters = null) {
        addsql(sql);
        MySqlConnection Conn = new MySqlConnection();
        Conn.ConnectionString = strcon_intra;
        Conn.Open();
        MySqlCommand Cmd = new MySqlCommand();
        Cmd.Connection = Conn;
        Cmd.CommandText = sql;

        // กำหนดประเภทของ command (Stored Procedure หรือ Text)
        if (parameters != null) {
            Cmd.CommandType = CommandType.StoredProcedure;
            foreach (MySqlParameter p in parameters) {
                Cmd.Parameters.Add(p);
            }
        }
        else {
            Cmd.CommandType = CommandType.Text;
        }
        MySqlDataReader dr = Cmd.ExecuteReader(CommandBehavior.CloseConnection); 
        return dr;
    }
    /// <summary>
    /// Same stored-procedure-or-text rule as PharReader, against strcon_kph.
    /// </summary>
    public static MySqlDataReader KphReader(string sql, MySqlParameter[] parameters = null)
    {
        addsql(sql);
        MySqlConnection Conn = new MySqlConnection();
        Conn.ConnectionString = strcon_kph;
        Conn.Open();
        MySqlCommand Cmd = new MySqlCommand();
        Cmd.Connection = Conn;
        Cmd.CommandText = sql;

        // กำหนดประเภทของ command (Stored Procedure หรือ Text)
        if (parameters != null)
        {
            Cmd.CommandType = CommandType.StoredProcedure;
            foreach (MySqlParameter p in parameters)
            {
                Cmd.Parameters.Add(p);
            }
        }
        else
        {
            Cmd.CommandType = CommandType.Text;
        }
        MySqlDataReader dr = Cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return dr;
    }
    // บันทึกได้แม้สคริปมี ' ",(,) ก็ได้
   

    public static void phar_insert(string sql, System.Collections.Generic.Dictionary<string, object> parameters = null) {
        // Parameterized non-query on strcon_intra. Each dictionary key is added with AddWithValue
        // as a parameter name, so it must match a placeholder in sql. Errors are caught and shown
        // with the exception message only, and the using blocks dispose the command and connection
        // on every path.
        using (var connection = new MySqlConnection(strcon_intra)) {
            using (var command = new MySqlCommand(sql, connection)) {
                try {
                    // ตรวจสอบว่า parameters เป็น null หรือไม่
                    if (parameters != null) {
                        // เพิ่มพารามิเตอร์ถ้า parameters ไม่เป็น null
                        foreach (var param in parameters) {
                            command.Parameters.AddWithValue(param.Key, param.Value);
                        }
                    }

                    connection.Open();
                    // Only -1 triggers the failure box; zero affected rows passes silently.
                    int rows = command.ExecuteNonQuery();

                    // แสดงข้อความเตือนถ้าไม่มีการเปลี่ยนแปลงข้อมูล
                    if (rows == -1) {
                        MessageBox.Show($"บันทึกไม่สำเร็จ{System.Environment.NewLine}{sql}");
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show($"SQL Error db_phar: {ex.Message}");
                }
            }
        }
    }
    /// <summary>
    /// Same as phar_insert, plus a success box whenever the count is not -1.
    /// </summary>
    public static void phar_insert_ok(string sql, System.Collections.Generic.Dictionary<string, object> parameters = null) {
        using (var connection = new MySqlConnection(strcon_intra)) {
            using (var command = new MySqlCommand(sql, connection)) {
                try {
                    // ตรวจสอบว่า parameters เป็น null หรือไม่
                    if (parameters != null) {
                        // เพิ่มพารามิเตอร์ถ้า parameters ไม่เป็น null
                        foreach (var param in parameters) {
                            command.Parameters.AddWithValue(param.Key, param.Value);
                        }
                    }
                    connection.Open();
                    int rows = command.ExecuteNonQuery();
                    if (rows == -1) {
                        MessageBox.Show($"บันทึกไม่สำเร็จ{System.Environment.NewLine}{sql}");
                    }
                    else
                        MessageBox.Show($"บันทึกสำเร็จ");
                }
                catch (Exception ex) {
                    MessageBox.Show($"SQL Error db_phar: {ex.Message}");
                }
            }
        }
    }
    /// <summary>
    /// The date is formatted in th-TH culture, whose calendar is Buddhist, so the year is 543 more,
    /// for example 2024-05-01 becomes "2567-05-01". That text is parsed back in th-TH culture, so
    /// the result is the same day at midnight whatever the machine's culture setting.
    /// </summary>
    public static DateTime Getdate(DateTime datetime) {
        CultureInfo provider = new CultureInfo("th-TH");
        // Writes the Buddhist-era text to the console before converting it back.
        Console.WriteLine(datetime.ToString("yyyy-MM-dd", provider));

        return Convert.ToDateTime(datetime.ToString("yyyy-MM-dd", provider), provider);
    }
    /// <summary>
    /// Same round trip as Getdate, but the time is fixed at 23:59:59, the last whole second of the
    /// day. For example, 2024-05-01 10:15 becomes 2024-05-01 23:59:59 and any fraction of a second
    /// is dropped.
    /// </summary>
    public static DateTime Getdateend(DateTime datetime) {
        CultureInfo provider = new CultureInfo("th-TH");
        Console.WriteLine(datetime.ToString("yyyy-MM-dd 23:59:59", provider));

        return Convert.ToDateTime(datetime.ToString("yyyy-MM-dd 23:59:59", provider), provider);
    }
    /// <summary>
    /// Reads every row from strcon_intra asynchronously into a table whose columns copy the
    /// reader's names and field types. Any failure, including two result columns with the same name
    /// that Columns.Add rejects, is rethrown wrapped with the original as InnerException, so this
    /// never returns null.
    /// </summary>
    public static async Task<DataTable> GetDataAsync_phar(string query, Dictionary<string, object> parameters = null) {
        DataTable dataTable = new DataTable();
        string connectionString = strcon_intra; // ดึงค่า Connection String
        try {
            using (MySqlConnection connection = new MySqlConnection(connectionString)) {
                await connection.OpenAsync(); // เปิดการเชื่อมต่อแบบ Async
                using (MySqlCommand command = new MySqlCommand(query, connection)) {
                    if (parameters != null) {
                        foreach (var param in parameters) {
                            command.Parameters.AddWithValue(param.Key, param.Value);
                        }
                    }
                    using (MySqlDataReader reader = await command.ExecuteReaderAsync()) {
                        // เพิ่มคอลัมน์ให้ DataTable
                        for (int i = 0; i < reader.FieldCount; i++) {
                            // Columns are built from the reader's schema before any row is read,
                            // so a query with no rows still returns a table with the right
                            // columns.
                            dataTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                        }
                        // อ่านข้อมูลแถวทีละแถว
                        while (await reader.ReadAsync()) {
                            DataRow row = dataTable.NewRow();
                            for (int i = 0; i < reader.FieldCount; i++) {
                                row[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                            }
                            dataTable.Rows.Add(row);
                        }
                    }
                }
            }
        }
        catch (Exception ex) {
            // จัดการกับข้อผิดพลาดที่เกิดขึ้น
            throw new Exception("เกิดข้อผิดพลาดในการดึงข้อมูล: " + ex.Message, ex);
        }
        return dataTable;
    }
    /// <summary>
    /// Same as GetDataAsync_phar on strcon. The parameters argument has no default, so callers must
    /// pass a dictionary or an explicit null.
    /// </summary>
    public static async Task<DataTable> GetDataAsync_hosxp(string query, Dictionary<string, object> parameters) {
        DataTable dataTable = new DataTable();
        string connectionString = strcon; // ดึงค่า Connection String
        try {
            using (MySqlConnection connection = new MySqlConnection(connectionString)) {
                await connection.OpenAsync(); // เปิดการเชื่อมต่อแบบ Async
                using (MySqlCommand command = new MySqlCommand(query, connection)) {
                    if (parameters != null) {
                        foreach (var param in parameters) {
                            command.Parameters.AddWithValue(param.Key, param.Value);
                        }
                    }
                    using (MySqlDataReader reader = await command.ExecuteReaderAsync()) {
                        // เพิ่มคอลัมน์ให้ DataTable
                        for (int i = 0; i < reader.FieldCount; i++) {
                            dataTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                        }
                        // อ่านข้อมูลแถวทีละแถว
                        while (await reader.ReadAsync()) {
                            DataRow row = dataTable.NewRow();
                            for (int i = 0; i < reader.FieldCount; i++) {
                                row[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                            }
                            dataTable.Rows.Add(row);
                        }
                    }
                }
            }
        }
        catch (Exception ex) {
            // จัดการกับข้อผิดพลาดที่เกิดขึ้น
            throw new Exception("เกิดข้อผิดพลาดในการดึงข้อมูล: " + ex.Message, ex);
        }
        return dataTable;
    }

    /// <summary>
    /// Synchronous parameterized query on strcon; null dictionary values are sent as DBNull. Errors
    /// go only to the console and the table created at the start is still returned, never null, so
    /// callers cannot tell an error from an empty result.
    /// </summary>
    public static DataTable ExecuteSqlWithParameters(string sql, Dictionary<string, object> parameters) {
        DataTable databases = new DataTable();

        try {
            using (MySqlConnection oConn = new MySqlConnection(strcon)) {
                oConn.Open();

                using (MySqlCommand cmd = new MySqlCommand(sql, oConn)) {
                    // ตรวจสอบว่ามี parameters หรือไม่
                    if (parameters != null) {
                        foreach (var param in parameters) {
                            // ใช้ชื่อคอลัมน์และค่าที่ส่งเข้ามา
                            cmd.Parameters.AddWithValue(param.Key, param.Value ?? DBNull.Value);
                        }
                    }

                    using (MySqlDataAdapter oDA = new MySqlDataAdapter(cmd)) {
                        oDA.Fill(databases);
                    }
                }
            }
        }
        catch (Exception ex) {
            // Log หรือ handle ข้อผิดพลาด
            Console.WriteLine("Database error: " + ex.Message);
        }

        return databases;
    }

    /// <summary>
    /// Like ExecuteSqlWithParameters, but null values are passed as given, and on error it shows a
    /// box and returns null.
    /// </summary>
    public static DataTable exe_hos_p(string sql, System.Collections.Generic.Dictionary<string, object> parameters = null) {
        DataTable databases = new DataTable();
        try {
            using (MySqlConnection oConn = new MySqlConnection(strcon))
            {
                oConn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, oConn)) {
                    if (parameters != null) {
                        foreach (var param in parameters) {
                            cmd.Parameters.AddWithValue(param.Key, param.Value);
                        }

                    }
                    using (MySqlDataAdapter oDA = new MySqlDataAdapter(cmd)) {
                        oDA.Fill(databases);
                    }
                }
            }
        }
        catch (System.Exception e) {
            MessageBox.Show($"SQL Error HIS\n{e}");
            databases = null;
        }
        return databases;

    }

    /// <summary>
    /// Async version of executsql on strcon with optional parameters. Unlike GetDataAsync_hosxp, it
    /// catches errors, shows a box and returns null instead of throwing.
    /// </summary>
    public static async Task<DataTable> executsqlAsync(string sql, System.Collections.Generic.Dictionary<string, object> parameters = null) {
        DataTable dt = new DataTable();

        try {
            using (MySqlConnection objConn = new MySqlConnection(strcon)) {
                await objConn.OpenAsync();

                using (MySqlCommand cmd = new MySqlCommand(sql, objConn)) {
                    // เพิ่ม parameters ถ้ามี
                    if (parameters != null) {
                        foreach (var param in parameters) {
                            cmd.Parameters.AddWithValue(param.Key, param.Value);
                        }
                    }

                    using (MySqlDataReader reader = await cmd.ExecuteReaderAsync()) {
                        // เพิ่มคอลัมน์ให้ DataTable ตาม schema ของ DataReader
                        for (int i = 0; i < reader.FieldCount; i++) {
                            dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                        }

                        // อ่านข้อมูลและเพิ่มลงใน DataTable
                        while (await reader.ReadAsync()) {
                            DataRow row = dt.NewRow();

                            for (int i = 0; i < reader.FieldCount; i++) {
                                // Each cell's null check is awaited separately, and SQL NULL stays
                                // DBNull so the typed columns accept it.
                                row[i] = await reader.IsDBNullAsync(i)
                                    ? DBNull.Value
                                    : reader.GetValue(i);
                            }

                            dt.Rows.Add(row);
                        }
                    }
                }
            }
        }
        catch (Exception ex) {
            MessageBox.Show($"SQL Error db hosxp\n{ex}");
            dt = null;
        }

        return dt;
    }
}
