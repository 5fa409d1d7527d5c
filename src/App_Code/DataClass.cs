/*
 * Runs parameterized SQL against the HotelBooking database. Command builds a SqlCommand on a fresh
 * connection; Fill returns query results as a DataSet, and Execute returns the affected row count.
 * Each call creates and disposes its own connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

public class DataClass
{
    public static decimal advance(string HotelID, string RoomNo)
    {
        DataSet ds = Fill("select Advance from Hot_RoomDetails where HotelID=@HotelID and RoomNo=@RoomNo", "@HotelID", HotelID, "@RoomNo", RoomNo);
        // With no matching row or a NULL Advance, the method returns 0.
        if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Advance"] != DBNull.Value)
        {
            return Convert.ToDecimal(ds.Tables[0].Rows[0]["Advance"].ToString());
        }
        return 0;
    }

    public static string CommissionBasic(string HotelID)
    {
        // Expects the hotel row to exist; with no row, Rows[0] throws.
        return Fill("select CommissionBasic from Hot_HotelDetails where HotelID=@HotelID", "@HotelID", HotelID).Tables[0].Rows[0]["CommissionBasic"].ToString();
    }

    // parameters come in pairs: name, value
    private static SqlCommand Command(string sql, object[] parameters)
    {
        SqlCommand comm = new SqlCommand(sql, new SqlConnection(CommonConnection.Connection()));
        // The loop steps through name/value pairs, so an odd-length array throws on parameters[i +
        // 1].
        for (int i = 0; i < parameters.Length; i += 2)
        {
            comm.Parameters.AddWithValue(parameters[i].ToString(), parameters[i + 1]);
        }
        return comm;
    }

    public static DataSet Fill(string sql, params object[] parameters)
    {
        SqlCommand comm = Command(sql, parameters);
        DataSet ds = new DataSet();
        // The adapter opens and closes the still-closed connection itself, so Fill needs no Open
        // call.
        new SqlDataAdapter(comm).Fill(ds);
        comm.Connection.Dispose();
        return ds;
    }

    public static int Execute(string sql, params object[] parameters)
    {
        SqlCommand comm = Command(sql, parameters);
        // Unlike Fill, ExecuteNonQuery requires the connection to be open first.
        comm.Connection.Open();
        int rows = comm.ExecuteNonQuery();
        comm.Connection.Dispose();
        return rows;
    }
}
