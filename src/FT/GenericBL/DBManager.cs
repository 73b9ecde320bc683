/*
 * Runs parameterised PostgreSQL commands through Npgsql, opening a new connection for each call
 * and disposing it afterwards. GetResponse wraps GetDataSet so that database errors come back as a
 * message, not as an exception.
 */
using System.Data;
using Npgsql;

namespace FT.GenericBL
{
    public static class DBManager
    {
        public static DataSet GetDataSet(string strConString, string strQuery, params NpgsqlParameter[] arrParams)
        {
            DataSet dsResult = new DataSet();
            using (NpgsqlConnection objCon = new NpgsqlConnection(strConString))
            using (NpgsqlCommand objCmd = new NpgsqlCommand(strQuery, objCon))
            {
                objCmd.Parameters.AddRange(arrParams);
                // Fill opens and closes the connection itself; a query of several ';'-separated
                // statements yields one table per result set, in order.
                new NpgsqlDataAdapter(objCmd).Fill(dsResult);
            }
            return dsResult;
        }

        public static int ExecuteNonQuery(string strConString, string strQuery, params NpgsqlParameter[] arrParams)
        {
            using (NpgsqlConnection objCon = new NpgsqlConnection(strConString))
            using (NpgsqlCommand objCmd = new NpgsqlCommand(strQuery, objCon))
            {
                objCmd.Parameters.AddRange(arrParams);
                // Unlike Fill, ExecuteNonQuery needs the connection open; the return is the count
                // of rows changed, e.g. 0 when nothing matched.
                objCon.Open();
                return objCmd.ExecuteNonQuery();
            }
        }

        public static GenericResponse GetResponse(string strConString, string strQuery, params NpgsqlParameter[] arrParams)
        {
            GenericResponse objGenResp = new GenericResponse();
            try
            {
                objGenResp.ResponseDataset = GetDataSet(strConString, strQuery, arrParams);
                objGenResp.ResponseStatus = true;
            }
            catch (NpgsqlException ex)
            {
                // Only NpgsqlException is caught: ResponseStatus stays false and ResponseDataset
                // null, so callers check the status first; other exceptions reach the caller.
                objGenResp.Messages.Add(ex.Message);
                ErrorLog.WriteLog("DBManager", "GetResponse", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return objGenResp;
        }
    }
}
