<%@ Page Language="C#" AutoEventWireup="true" CodeFile="RoomBookDirectOther.aspx.cs" Inherits="RoomBookDirectOther" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Room Booking</title>
    <script type="text/javascript">
        function roombookingbanquet() {
            var ids = ["txtFName", "txtLName", "txtAddress", "txtEmail", "txtPhoneNo", "txt_chkin", "txt_chkout"];
            for (var i = 0; i < ids.length; i++) {
                if (document.getElementById(ids[i]).value == "") {
                    alert("Please fill in every field marked *");
                    document.getElementById(ids[i]).focus();
                    return false;
                }
            }
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        Room No: <asp:Label ID="lbl_roomno" runat="server" /><br />
        Room Type: <asp:Label ID="lbl_type" runat="server" /><br />
        Floor: <asp:Label ID="lbl_floor" runat="server" /><br />
        Rate: <asp:Label ID="lbl_rate" runat="server" /><br />
        Advance: <asp:Label ID="lbltotal" runat="server" /><br />
        Commission <asp:Label ID="lbl_tx" runat="server" />: <asp:Label ID="lbltxamount" runat="server" /><br />
        Total: <asp:Label ID="lblamount" runat="server" /><br />
        <asp:Label ID="lbl_msg" runat="server" ForeColor="Red" /><br />
        First Name *: <asp:TextBox ID="txtFName" runat="server" /><br />
        Middle Name: <asp:TextBox ID="txtMName" runat="server" /><br />
        Last Name *: <asp:TextBox ID="txtLName" runat="server" /><br />
        Age: <asp:DropDownList ID="DrAge" runat="server"><asp:ListItem>18-30</asp:ListItem><asp:ListItem>31-50</asp:ListItem><asp:ListItem>Above 50</asp:ListItem></asp:DropDownList><br />
        Sex: <asp:DropDownList ID="DrSex" runat="server"><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem></asp:DropDownList><br />
        Address *: <asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine" /><br />
        Country: <asp:DropDownList ID="drCountry" runat="server"><asp:ListItem>India</asp:ListItem><asp:ListItem>USA</asp:ListItem></asp:DropDownList><br />
        State: <asp:TextBox ID="txt_state" runat="server" /><br />
        District: <asp:TextBox ID="txt_District" runat="server" /><br />
        Email *: <asp:TextBox ID="txtEmail" runat="server" /><br />
        Phone *: <asp:TextBox ID="txtPhoneNo" runat="server" /><br />
        Mobile: <asp:TextBox ID="txt_mobile" runat="server" /><br />
        Check In * (mm/dd/yyyy): <asp:TextBox ID="txt_chkin" runat="server" />
        <asp:DropDownList ID="Drp_1" runat="server"><asp:ListItem>10AM</asp:ListItem><asp:ListItem>12PM</asp:ListItem></asp:DropDownList><br />
        Check Out * (mm/dd/yyyy): <asp:TextBox ID="txt_chkout" runat="server" />
        <asp:DropDownList ID="Drp_2" runat="server"><asp:ListItem>10AM</asp:ListItem><asp:ListItem>12PM</asp:ListItem></asp:DropDownList><br />
        <asp:Button ID="btnSubmit" runat="server" Text="Book Room" OnClick="btnSubmit_Click" />
        <table id="Tbl_Ok" runat="server" visible="false">
            <tr><td>Room booked. Customer ID: <asp:Label ID="lbl_customer" runat="server" /></td></tr>
            <tr><td><asp:HyperLink ID="hplk_confirm" runat="server" Text="Print Ticket" /></td></tr>
        </table>
    </form>
</body>
</html>
