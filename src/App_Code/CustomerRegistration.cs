/*
 * Holds one customer's registration, booking and payment values in public fields and writes them
 * through DataClass to the registration, room booking, customer rooms, payment, booking dates and
 * hotel balance tables. Each method reads only the fields its statement names, so callers set
 * those fields before calling it. GetPaymentID supplies the next payment number for the PaymentID
 * field, which SaveCustomerRoomBookingDetails and SavePaymentDetails both write.
 * CustomerRoomBookingDetails then stamps TicketNumber onto rows already saved for CustomerID.
 */
using System;
using System.Data;

public class CustomerRegistration
{
    /// <summary>
    /// Age, dates and CurrentTime are kept as strings and reach SQL as text parameters.
    /// </summary>
    public string FName, MName, LName, Age, Sex, Address, Country, State, District, Email, Phone, Mobile,
        CustomerID, TicketNumber, RoomNo, RoomType, Status, HotelID, HotelName, CurrencyMode, PaymentMode,
        CheckInDate, CheckOutDate, RoomCheckInDate, RoomCheckOutDate, BookingMode, InformationCenterUserName, CurrentTime;
    public decimal PaymentAmt, Rate;
    public int PaymentID, BookingStatus;

    public void SaveCustomerRegnDetails()
    {
        // This insert has no column list, so the sixteen values must match the table's column
        // order.
        DataClass.Execute("insert into Hot_CustomerRegnDetails values(@CustomerID,@TicketNumber,@FName,@MName,@LName,@Age,@Sex,@Address,@Country,@State,@District,@Email,@Phone,@Mobile,@RoomNo,@Status)",
            "@CustomerID", CustomerID, "@TicketNumber", TicketNumber, "@FName", FName, "@MName", MName, "@LName", LName, "@Age", Age, "@Sex", Sex, "@Address", Address,
            "@Country", Country, "@State", State, "@District", District, "@Email", Email, "@Phone", Phone, "@Mobile", Mobile, "@RoomNo", RoomNo, "@Status", Status);
    }

    public DataSet DollarRupeesConvert()
    {
        // Returns a single table of Amount values for CurrencyMode; the table is empty when that
        // mode has no row.
        return DataClass.Fill("select Amount from Hot_CurrencyConvert where CurrencyMode=@CurrencyMode", "@CurrencyMode", CurrencyMode);
    }

    public DataSet GetPaymentID()
    {
        // The next id is computed from the current maximum: an empty table gives 0+1 = 1, and a
        // maximum of 41 gives 42.
        return DataClass.Fill("select coalesce(max(PaymentID),0)+1 as payment_id from Hot_PaymentDetails");
    }

    public void SaveCustomerRoomBookingDetails()
    {
        // CurrentTime is written as BookingTime, and PaymentID ties this row to the payment row
        // written with the same value.
        DataClass.Execute("insert into Hot_RoomBookingDetails(CustomerID,HotelID,HotelName,RoomNo,RoomType,PaymentID,CheckInDate,CheckOutDate,BookingStatus,BookingMode,InformationCenterUserName,Rate,BookingTime) values(@CustomerID,@HotelID,@HotelName,@RoomNo,@RoomType,@PaymentID,@CheckInDate,@CheckOutDate,@BookingStatus,@BookingMode,@InformationCenterUserName,@Rate,@BookingTime)",
            "@CustomerID", CustomerID, "@HotelID", HotelID, "@HotelName", HotelName, "@RoomNo", RoomNo, "@RoomType", RoomType, "@PaymentID", PaymentID, "@CheckInDate", CheckInDate, "@CheckOutDate", CheckOutDate,
            "@BookingStatus", BookingStatus, "@BookingMode", BookingMode, "@InformationCenterUserName", InformationCenterUserName, "@Rate", Rate, "@BookingTime", CurrentTime);
    }

    public void CustomerRoomBookingDetails()
    {
        // Sets the ticket on every booking row of this customer, so it only reaches rows already
        // inserted.
        DataClass.Execute("update Hot_RoomBookingDetails set TicketNumber=@TicketNumber where CustomerID=@CustomerID", "@TicketNumber", TicketNumber, "@CustomerID", CustomerID);
    }

    public void InsertCustomerRooms()
    {
        DataClass.Execute("insert into Hot_CustomerRooms values(@CustomerID,@HotelID,@RoomNo,@RoomType)", "@CustomerID", CustomerID, "@HotelID", HotelID, "@RoomNo", RoomNo, "@RoomType", RoomType);
    }

    public void SavePaymentDetails()
    {
        DataClass.Execute("insert into Hot_PaymentDetails values(@PaymentID,@CustomerID,@HotelID,@PaymentMode,@PaymentAmt)", "@PaymentID", PaymentID, "@CustomerID", CustomerID, "@HotelID", HotelID, "@PaymentMode", PaymentMode, "@PaymentAmt", PaymentAmt);
    }

    public void CopyToRoomBookingDates()
    {
        DataClass.Execute("insert into Hot_RoomBookingDates values(@CustomerID,@HotelID,@RoomNo,@RoomCheckInDate,@RoomCheckOutDate)", "@CustomerID", CustomerID, "@HotelID", HotelID, "@RoomNo", RoomNo, "@RoomCheckInDate", RoomCheckInDate, "@RoomCheckOutDate", RoomCheckOutDate);
    }

    public void AddUpdateHotelBalance1()
    {
        // Update first, then insert only when no row matched: with no balance row, 500 inserts a
        // balance of 500; with an existing 1200, it becomes 1700.
        if (DataClass.Execute("update Hot_HotelBalance set Balance=Balance+@PaymentAmt where HotelID=@HotelID", "@PaymentAmt", PaymentAmt, "@HotelID", HotelID) == 0)
        {
            DataClass.Execute("insert into Hot_HotelBalance values(@HotelID,@PaymentAmt)", "@HotelID", HotelID, "@PaymentAmt", PaymentAmt);
        }
    }
}
