/*
 * Looks up one room's number, type, floor and rate, matching HotelID, RoomNo and RoomType, all of
 * which must be set first.
 */
using System;
using System.Data;

public class GetRoomBooking
{
    public string HotelID { get; set; }
    public string RoomNo { get; set; }
    public string RoomType { get; set; }

    public DataSet GetRoom()
    {
        return DataClass.Fill("select RoomNo,RoomType,Floor,Rate from Hot_RoomDetails where HotelID=@HotelID and RoomNo=@RoomNo and RoomType=@RoomType", "@HotelID", HotelID, "@RoomNo", RoomNo, "@RoomType", RoomType);
    }
}
