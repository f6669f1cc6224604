/*
 * Reads and writes the Email, KeyA and Vip columns of the Config table through OleDb. Each method
 * gets a connection from DbAccess.getConnection, opens it, runs one statement and closes it.
 */
using EVVOTIX.Model.Programme;
using System;
using System.Data.OleDb;
using System.Linq;

namespace EVVOTIX.Model.Subscriber
{
	public static class AbonProvider
	{
		public static void Data_RecAbon(string p_mail, string p_key,string p_vip)
		{
			 OleDbConnection lConn = new OleDbConnection();
			lConn = DbAccess.getConnection();
			lConn.Open();
			// The update has no WHERE clause, so it rewrites these columns in every Config row.
			// OleDb binds ? placeholders by position, so the parameters must be added in this
			// order.
			OleDbCommand lCmdRec = new OleDbCommand(@"update config set Email= ?, KeyA= ?, Vip = ?", lConn);
			lCmdRec.Parameters.AddWithValue("@Email", p_mail ?? "");
			// The key is stored upper-cased.
			lCmdRec.Parameters.AddWithValue("@KeyA", p_key.ToUpper());
			lCmdRec.Parameters.AddWithValue("@Vip", p_vip ?? "");
			lCmdRec.ExecuteNonQuery();
			lConn.Close();
		}

		public static Abonn GetInfoAbon()
		{
			Abonn lAbon = new Abonn();
			OleDbConnection lConn = new OleDbConnection();
			lConn = DbAccess.getConnection();
			lConn.Open();
			OleDbDataReader lReader = new OleDbCommand(@"select Email,KeyA,Vip from Config", lConn).ExecuteReader();
			// With no rows, the returned Abonn keeps null fields.
			if (lReader.HasRows)
			{
				lReader.Read();
				lAbon.Email = lReader[0].ToString();
				lAbon.KeyA = lReader[1].ToString();
				lAbon.Vip = lReader[2].ToString();
			}
			lReader.Close();
			lConn.Close();
			return lAbon;
		}

		public static string GetVipAbon()
		{
			OleDbConnection lConn = new OleDbConnection();
			lConn = DbAccess.getConnection();
			lConn.Open();
			OleDbCommand lCmdVip = new OleDbCommand(@"select Vip from Config", lConn);
			// ExecuteScalar returns the first column of the first row.
			string lVip = lCmdVip.ExecuteScalar().ToString();
			lConn.Close();
			return lVip;
		}
	}
}
