insert into Hot_HotelDetails values ('H1', 'Sea View', 'US Dollar', '0', 'seaview@pay.example', 10);
insert into Hot_HotelDetails values ('H2', 'Hill Top', 'INR', '1', 'hilltop@pay.example', 8);
insert into Hot_RoomDetails values ('H1', '101', 'Deluxe', '1', 120, 50);
insert into Hot_RoomDetails values ('H1', '102', 'Single', 'Ground', 80, null);
insert into Hot_RoomDetails values ('H2', '201', 'Suite', '2', 4000, 2000);
insert into Hot_Commission values ('Customer', 5);
insert into Hot_CurrencyConvert values ('INR', 80);
