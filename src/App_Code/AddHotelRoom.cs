/*
 * Reads a hotel's currency mode and name for the HotelID property, which must be set before either
 * lookup, and writes or clears customer booking-date rows through DataClass.
 */
using System;
using System.Data;

public class AddHotelRoom
{
    public string HotelID { get; set; }

    public DataSet GetCurrencyMode()
    {
        return DataClass.Fill("select CurrencyMode from Hot_HotelDetails where HotelID=@HotelID", "@HotelID", HotelID);
    }

    public DataSet GetHotelName()
    {
        return DataClass.Fill("select HotelName from Hot_HotelDetails where HotelID=@HotelID", "@HotelID", HotelID);
    }

    public void InsertCustomerBookingDatesConfirm(string customerid, string hotelid, string roomno, string roomtype, string dates, string orderdate, string paymentstatus)
    {
        // This insert has no column list, so the seven values must follow the table's column
        // order; dates is stored as BookDate as passed.
        DataClass.Execute("insert into Hot_CustomerBookingDates values(@CustomerID,@HotelID,@RoomNo,@RoomType,@BookDate,@OrderDate,@PaymentStatus)", "@CustomerID", customerid, "@HotelID", hotelid, "@RoomNo", roomno, "@RoomType", roomtype, "@BookDate", dates, "@OrderDate", orderdate, "@PaymentStatus", paymentstatus);
    }

    public void DeleteAll(string customerid)
    {
        // Removes every temporary booking-date row for this customer.
        DataClass.Execute("delete from Hot_TempBookingDates where CustomerID=@CustomerID", "@CustomerID", customerid);
    }
}
