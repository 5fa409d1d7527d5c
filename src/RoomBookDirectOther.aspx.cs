/*
 * Shows one hotel room's details and price with a percentage charge added, then on submit
 * registers a customer and records a booking, payment and transaction for that room. Page_Load
 * copies HotelId and RoomNo from the query string into session and, on first load, runs
 * RoomDetails and then GetTotalAmount. That order matters because RoomDetails fills lbl_roomno and
 * the currencymode field that GetTotalAmount reads. GetTotalAmount leaves the charged amount in
 * Session["amount"], which the submit handler needs before it saves anything. The submit handler
 * creates the customer and ticket identifiers, runs the booking calls in sequence, writes a
 * transaction row and resets the form.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class RoomBookDirectOther : System.Web.UI.Page
{
    /// <summary>
    /// Set only by RoomDetails and not kept across requests, so it is null on a postback unless
    /// RoomDetails runs again in that request.
    /// </summary>
    private string currencymode;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The script's return value decides whether the postback happens; returning false cancels
        // the submit.
        btnSubmit.Attributes.Add("OnClick", "Javascript:return roombookingbanquet()");
        Page.MaintainScrollPositionOnPostBack = true;
        // Without HotelId the user is sent back to the search page with every filter at its
        // default.
        if (Request.QueryString["HotelId"] != null)
        {
            Session["HotelId"] = Request.QueryString["HotelId"].ToString();
            // The query string must carry RoomNo whenever it carries HotelId; both session values
            // are refreshed on every request, postbacks included.
            Session["RoomNo"] = Request.QueryString["RoomNo"].ToString();
            if (!IsPostBack)
            {
                RoomDetails();
                GetTotalAmount();
            }
        }
        else
        {
            Response.Redirect("CustomerSearch.aspx?value=2&country=--Select--&state=--Select--&district=--Select--&city=--Select--");
        }
    }

    /// <summary>
    /// Looks up the room by hotel, number and the query string's RoomType, fills the labels from
    /// the first row, and keeps RoomType in ViewState for the submit handler. It also reads the
    /// hotel's currency mode into currencymode.
    /// </summary>
    public void RoomDetails()
    {
        GetRoomBooking getroom = new GetRoomBooking();
        getroom.HotelID = Session["HotelId"].ToString();
        getroom.RoomNo = Session["RoomNo"].ToString();
        getroom.RoomType = Request.QueryString["RoomType"].ToString();
        DataSet ds = getroom.GetRoom();
        if (ds.Tables[0].Rows.Count > 0)
        {
            lbl_roomno.Text = ds.Tables[0].Rows[0]["RoomNo"].ToString();
            lbl_type.Text = ds.Tables[0].Rows[0]["RoomType"].ToString();
            lbl_floor.Text = ds.Tables[0].Rows[0]["Floor"].ToString();
            ViewState["RoomType"] = lbl_type.Text;
        }
        AddHotelRoom addroom = new AddHotelRoom();
        addroom.HotelID = Session["HotelID"].ToString();
        DataSet dsm = addroom.GetCurrencyMode();
        if (dsm.Tables[0].Rows.Count > 0)
        {
            currencymode = dsm.Tables[0].Rows[0]["CurrencyMode"].ToString();
        }
        // The rate gets "$" for "US Dollar" and "Rs." for "INR" or "Indian Rupees". For any other
        // mode, or when no room row came back, lbl_rate keeps its earlier text.
        if (ds.Tables[0].Rows.Count > 0 && currencymode == "US Dollar")
        {
            lbl_rate.Text = "$" + ds.Tables[0].Rows[0]["Rate"].ToString();
        }
        else if (ds.Tables[0].Rows.Count > 0 && (currencymode == "INR" || currencymode == "Indian Rupees"))
        {
            lbl_rate.Text = "Rs." + ds.Tables[0].Rows[0]["Rate"].ToString();
        }

    }


    /// <summary>
    /// Takes the base amount from DataClass.advance and, when it is positive, adds a percentage
    /// charge. The result is shown and stored in session. When the base is zero or less, a message
    /// is shown and Session["amount"] stays null, so a later submit does nothing.
    /// </summary>
    public void GetTotalAmount()
    {
        lbl_msg.Text = "";
        // Cleared first so a value from an earlier request cannot get past the null check in
        // btnSubmit_Click.
        Session["amount"] = null;
        String room;
        room = lbl_roomno.Text;
        String HotelID = Session["HotelID"].ToString();
        decimal total;
        total = DataClass.advance(HotelID, room);
        if (total > 0)
        {
            SqlConnection conn = new SqlConnection(CommonConnection.Connection());
            DataSet ds = new DataSet();
            SqlDataAdapter da;
            string commissionBasic = DataClass.CommissionBasic(HotelID);
            // A commission setting of "1" takes the percentage from the Hot_Commission row for
            // customers. Any other value uses the hotel's own PercentVal and PayPalAccount.
            if (commissionBasic != "1")
            {
                da = new SqlDataAdapter("select PayPalAccount,PercentVal from Hot_HotelDetails where HotelID=@HotelID", conn);
                da.SelectCommand.Parameters.AddWithValue("@HotelID", Session["HotelID"].ToString());
            }
            else
            {
                da = new SqlDataAdapter("select 'info@hotel-booking.example' as PayPalAccount,PercentVal from Hot_Commission where What='Customer'", conn);
            }
            da.Fill(ds);
            Session["PayPalAccount"] = ds.Tables[0].Rows[0]["PayPalAccount"].ToString();
            decimal txamount;
            lbl_tx.Text = "(" + ds.Tables[0].Rows[0]["PercentVal"].ToString() + "%)";
            // Example: a total of 2000 with PercentVal 10 gives 2000 + 200 = 2200, and the fee
            // label then shows 200.
            txamount = total + (total * (Convert.ToDecimal(ds.Tables[0].Rows[0]["PercentVal"].ToString()) / 100));
            conn.Dispose();
            da.Dispose();
            ds.Dispose();
            // Only these two currency branches set Session["amount"]; for any other mode it stays
            // null and submit is blocked.
            if (currencymode == "US Dollar")
            {
                Session["WebAmount"] = txamount.ToString();
                Session["amount"] = txamount.ToString();
                lbltotal.Text = "$" + total.ToString();
                lbltxamount.Text = "$" + Convert.ToString(txamount - total);
                lblamount.Text = "$" + txamount.ToString();
            }
            else if (currencymode == "INR" || currencymode == "Indian Rupees")
            {
                CustomerRegistration c = new CustomerRegistration();
                c.CurrencyMode = currencymode;
                DataSet dse = c.DollarRupeesConvert();
                decimal amount = Convert.ToDecimal(dse.Tables[0].Rows[0]["Amount"].ToString());
                // Divides by the returned Amount and keeps two decimals. Example: 2200 / 75 =
                // 29.333…, times 100 is 2933.33, Convert.ToInt32 rounds that to 2933, giving
                // 29.33.
                double webamount = Convert.ToDouble(Convert.ToInt32(Convert.ToDouble(txamount / amount) * 100)) / 100;
                Session["WebAmount"] = webamount;
                Session["amount"] = txamount.ToString();
                lbltotal.Text = "Rs." + total.ToString() + "/-";
                lbltxamount.Text = "Rs." + Convert.ToString(txamount - total) + "/-";
                lblamount.Text = "Rs." + txamount.ToString() + "/-";
            }
        }
        else
        {
            lbl_msg.Visible = true;
            lbl_msg.Text = "Amount cannot be negative. Please enter valid date";
        }

    }

    /// <summary>
    /// Returns at once unless GetTotalAmount stored an amount in this session.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (Session["amount"] == null)
        {
            return;
        }
        // Must run first: it sets ViewState["CustomerID"] and Session["TicketNumber"], which the
        // steps below read.
        SaveCustomerRegnDetails();
        CustomerRegistration c = new CustomerRegistration();
        String time = Drp_1.SelectedItem.Text;
        // The dropdown text is split before its last two characters. For example, "10AM" becomes
        // "10:00:00AM", which is added after the date text with a space.
        String chkin = txt_chkin.Text + " " + time.Substring(0, time.Length - 2) + ":00:00" + time.Substring(time.Length - 2, 2);
        String time1 = Drp_2.SelectedItem.Text;

        String chkout = txt_chkout.Text + " " + time1.Substring(0, time1.Length - 2) + ":00:00" + time1.Substring(time1.Length - 2, 2);
        string hotelid = Session["HotelID"].ToString();
        string roomno = lbl_roomno.Text;
        string roomtype = ViewState["RoomType"].ToString();
        string CustomerID = ViewState["CustomerID"].ToString();
        c.RoomNo = roomno;
        c.RoomType = roomtype;
        c.HotelID = hotelid;
        c.CustomerID = CustomerID;
        c.PaymentMode = "Credit Card";
        // PaymentAmt is the amount with the percentage included, while Rate below is the base
        // value from DataClass.advance.
        c.PaymentAmt = Convert.ToDecimal(Session["amount"].ToString());
        AddHotelRoom hname = new AddHotelRoom();
        hname.HotelID = hotelid;
        DataSet dsname = hname.GetHotelName();
        string hotelname = dsname.Tables[0].Rows[0]["HotelName"].ToString();
        c.HotelName = hotelname;
        DataSet ds = c.GetPaymentID();
        int payment_id = Convert.ToInt32(ds.Tables[0].Rows[0]["payment_id"].ToString());
        c.CheckInDate = chkin;
        c.CheckOutDate = chkout;
        c.RoomCheckInDate = chkin;
        c.RoomCheckOutDate = chkout;
        c.PaymentID = payment_id;
        c.BookingStatus = 0;
        c.BookingMode = "InDirect";
        if (Session["UserNameInfo"] != null)
        {
            c.InformationCenterUserName = Session["UserNameInfo"].ToString();
        }
        else
        {
            c.InformationCenterUserName = "NA";
        }
        decimal ad = DataClass.advance(hotelid, roomno);
        c.Rate = ad;
        c.CurrentTime = DateTime.Now.ToString();
        // The ticket number from session is set on c only after this first save, and the calls
        // after it then run in this order.
        c.SaveCustomerRoomBookingDetails();
        c.TicketNumber = Session["TicketNumber"].ToString();
        c.CustomerRoomBookingDetails();
        c.InsertCustomerRooms();
        c.SavePaymentDetails();
        c.CopyToRoomBookingDates();
        c.AddUpdateHotelBalance1();
        AddUpdateHotelTxDetails();
        Tbl_Ok.Visible = true;
        // The confirmation link opens the printable ticket for this booking's ticket number in a
        // new window.
        hplk_confirm.NavigateUrl = "PrintTicket.aspx?TicketNumber=" + Session["TicketNumber"].ToString();
        hplk_confirm.Target = "_blank";
        lbl_customer.Text = CustomerID;
        // Empties the form and all ViewState, so CustomerID and RoomType are gone after a
        // completed booking.
        clear();
    }

    /// <summary>
    /// Saves the registration fields as a new customer. CustomerID and TicketNumber come from
    /// DateTime.Now.ToFileTime(), the count of 100‑nanosecond ticks since 1601, prefixed with
    /// "HOTC" and "TKT". Each uses its own clock reading, so the two numbers can differ.
    /// </summary>
    private void SaveCustomerRegnDetails()
    {
        CustomerRegistration c = new CustomerRegistration();
        c.FName = txtFName.Text;
        c.MName = txtMName.Text;
        c.LName = txtLName.Text;
        c.Age = DrAge.SelectedItem.Text;
        c.Sex = DrSex.SelectedItem.Text;
        c.Address = txtAddress.Text;
        c.Country = drCountry.SelectedItem.Text;
        c.State = txt_state.Text;
        c.District = txt_District.Text;
        c.Email = txtEmail.Text;
        c.Phone = txtPhoneNo.Text;
        c.Mobile = txt_mobile.Text;
        c.CustomerID = "HOTC" + DateTime.Now.ToFileTime().ToString();
        c.TicketNumber = "TKT" + DateTime.Now.ToFileTime().ToString();
        c.RoomNo = lbl_roomno.Text;
        c.Status = "0";
        ViewState["CustomerID"] = c.CustomerID;
        Session["TicketNumber"] = c.TicketNumber;
        c.SaveCustomerRegnDetails();
    }

    /// <summary>
    /// Writes one confirm row per entry in ViewState["BookDates"], each with today's short date as
    /// order date and payment status "0", then calls DeleteAll for that customer. An empty list
    /// writes nothing but still reaches DeleteAll.
    /// </summary>
    private void SaveCustomerBookingDates()
    {
        AddHotelRoom ar = new AddHotelRoom();
        ArrayList bookdates = (ArrayList)ViewState["BookDates"];
        int Count = bookdates.Count;

        string customerid = ViewState["CustomerID"].ToString();
        string hotelid = Session["HotelID"].ToString();
        string roomno = lbl_roomno.Text;
        string roomtype = ViewState["RoomType"].ToString();
        string dates;
        string orderdate = DateTime.Now.ToShortDateString();
        string paymentstatus = "0";
        for (int i = 0; i <= Count - 1; i++)
        {
            dates = bookdates[i].ToString();
            ar.InsertCustomerBookingDatesConfirm(customerid, hotelid, roomno, roomtype, dates, orderdate, paymentstatus);
        }
        ar.DeleteAll(customerid);

    }

    /// <summary>
    /// Inserts one Hot_TxDetails row. Credit and the after-balance both equal the session amount,
    /// while debit, contribution, before-balance and payment are zero, and every number is passed
    /// as text.
    /// </summary>
    private void AddUpdateHotelTxDetails()
    {
        SqlConnection conn = new SqlConnection(CommonConnection.Connection());
        SqlCommand comm = new SqlCommand();
        try
        {
            string tx_time;
            string hotelid;
            string customerid;
            string ticketnumber;
            string tx_kind;
            double amount_credit;
            double amount_debit;
            double contribution;
            double hbbefore;
            double hbpayment;
            double hbafter;

            tx_time = DateTime.Now.ToString();
            hotelid = Session["HotelID"].ToString();
            customerid = ViewState["CustomerID"].ToString();
            ticketnumber = Session["TicketNumber"].ToString();
            tx_kind = "Direct Booking";
            amount_credit = Convert.ToDouble(Session["amount"].ToString());
            amount_debit = 0.00;
            contribution = 0.00;

            hbbefore = 0.00;
            hbpayment = 0.00;
            hbafter = amount_credit;

            conn.Open();
            // The insert names no columns, so the table's column order must match these eleven
            // values.
            string sql = "insert into Hot_TxDetails values(@TxTime,@HotelID,@CustomerID,@TicketNumber,@TxKind,@AmountCredit,@AmountDebit,@Contribution,@HbBefore,@HbPayment,@HbAfter)";
            comm = new SqlCommand(sql, conn);
            comm.Parameters.AddWithValue("@TxTime", tx_time);
            comm.Parameters.AddWithValue("@HotelID", hotelid);
            comm.Parameters.AddWithValue("@CustomerID", customerid);
            comm.Parameters.AddWithValue("@TicketNumber", ticketnumber);
            comm.Parameters.AddWithValue("@TxKind", tx_kind);
            comm.Parameters.AddWithValue("@AmountCredit", amount_credit.ToString());
            comm.Parameters.AddWithValue("@AmountDebit", amount_debit.ToString());
            comm.Parameters.AddWithValue("@Contribution", contribution.ToString());
            comm.Parameters.AddWithValue("@HbBefore", hbbefore.ToString());
            comm.Parameters.AddWithValue("@HbPayment", hbpayment.ToString());
            comm.Parameters.AddWithValue("@HbAfter", hbafter.ToString());
            comm.ExecuteNonQuery();
        }
        finally
        {
            conn.Close();
            conn.Dispose();
            comm.Dispose();
        }
    }
    /// <summary>
    /// Resets the text boxes, sets each dropdown back to its first item, and clears ViewState.
    /// </summary>
    private void clear()
    {
        try
        {
            txtFName.Text = "";
            txtMName.Text = "";
            txtLName.Text = "";
            DrAge.SelectedIndex = 0;
            DrSex.SelectedIndex = 0;
            txtAddress.Text = "";
            drCountry.SelectedIndex = 0;
            txtEmail.Text = "";
            txtPhoneNo.Text = "";
            txt_mobile.Text = "";
            txt_state.Text = "";
            txt_District.Text = "";
            ViewState.Clear();
        }
        catch (Exception e)
        {
        }
    }
}
