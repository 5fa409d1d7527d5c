# Starts the site with tests/sample.sql and uses the page over HTTP.
import concurrent.futures, http.client, http.cookiejar, os, re, signal, sqlite3, subprocess, time, urllib.parse, urllib.request
import pytest

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
PAGE = 'http://127.0.0.1:8080/RoomBookDirectOther.aspx?'
ROOM = 'HotelId=H1&RoomNo=101&RoomType=Deluxe'


@pytest.fixture(scope='module', autouse=True)
def site():
    server = subprocess.Popen([ROOT + '/start.sh', 'tests/sample.sql'], start_new_session=True)
    for _ in range(120):
        try:
            urllib.request.urlopen(PAGE + ROOM)
            break
        except OSError:
            time.sleep(1)
    yield
    os.killpg(server.pid, signal.SIGTERM)
    server.wait()


def labels(query, *names, form=None, opener=None):
    opener = opener or urllib.request.build_opener(urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()))
    page = opener.open(PAGE + query, form and urllib.parse.urlencode(form).encode()).read().decode()
    return page, opener, [re.search('id="%s"[^>]*>([^<]*)<' % name, page).group(1) for name in names]


def rows(sql):
    return sqlite3.connect(ROOT + '/run/HotelBooking.db').execute(sql).fetchall()


def test_room_shows_rate_advance_commission_and_total():
    names = 'lbl_roomno', 'lbl_type', 'lbl_floor', 'lbl_rate', 'lbltotal', 'lbl_tx', 'lbltxamount', 'lblamount', 'lbl_msg'
    # H2: rupees, on the site's 'Customer' commission; pages loaded at once keep their own currency
    shown = {ROOM: ['101', 'Deluxe', '1', '$120', '$50', '(10%)', '$5.0', '$55.0', ''],
             'HotelId=H2&RoomNo=201&RoomType=Suite': ['201', 'Suite', '2', 'Rs.4000', 'Rs.2000/-', '(5%)', 'Rs.100.00/-', 'Rs.2100.00/-', '']}
    with concurrent.futures.ThreadPoolExecutor(8) as pool:
        assert list(pool.map(lambda query: labels(query, *names)[2], list(shown) * 10)) == list(shown.values()) * 10
    assert labels('HotelId=H1&RoomNo=102&RoomType=Single', 'lblamount', 'lbl_msg')[2] == ['', 'Amount cannot be negative. Please enter valid date']


def test_page_without_hotel_redirects_to_search():
    connection = http.client.HTTPConnection('127.0.0.1', 8080)
    connection.request('GET', '/RoomBookDirectOther.aspx')
    response = connection.getresponse()
    assert response.status == 302
    assert response.getheader('Location').endswith('/CustomerSearch.aspx?value=2&country=--Select--&state=--Select--&district=--Select--&city=--Select--')


def book(name, room=ROOM, opener=None, label='lbl_customer'):
    page, opener, _ = labels(room, opener=opener)
    form = dict(re.findall('<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"', page))
    form.update(txtFName=name, txtLName='Rao', txtAddress='1 Beach Road', txtEmail='asha@mail.example', txtPhoneNo='555',
                txt_chkin='12/20/2026', txt_chkout='12/22/2026', Drp_2='12PM', btnSubmit='Book Room')
    return labels(room, label, form=form, opener=opener)


def test_booking_writes_every_row_and_a_second_adds_to_the_balance():
    page, _, [customer] = book('Asha')
    ticket, = rows("select TicketNumber from Hot_CustomerRegnDetails where FName='Asha' and CustomerID='%s'" % customer)[0]
    assert 'href="PrintTicket.aspx?TicketNumber=%s"' % ticket in page and 'name="txtFName" id="txtFName" />' in page
    dates = '12/20/2026 10:00:00AM', '12/22/2026 12:00:00PM'
    assert rows("select TicketNumber, HotelName, PaymentID, CheckInDate, CheckOutDate, BookingStatus, BookingMode, InformationCenterUserName,"
                " Rate from Hot_RoomBookingDetails") == [(ticket, 'Sea View', 1) + dates + (0, 'InDirect', 'NA', 50)]
    assert rows("select * from Hot_CustomerRooms") == [(customer, 'H1', '101', 'Deluxe')]
    assert rows("select * from Hot_PaymentDetails") == [(1, customer, 'H1', 'Credit Card', 55)]
    assert rows("select * from Hot_RoomBookingDates") == [(customer, 'H1', '101') + dates]
    assert rows("select HotelID, CustomerID, TicketNumber, TxKind, AmountCredit, HbAfter from Hot_TxDetails") == [
        ('H1', customer, ticket, 'Direct Booking', 55, 55)]
    assert rows("select * from Hot_HotelBalance") == [('H1', 55)]
    book('Ravi')
    assert rows("select PaymentID from Hot_PaymentDetails order by PaymentID") == [(1,), (2,)]
    assert rows("select * from Hot_HotelBalance") == [('H1', 110)]
    rows('drop table Hot_TxDetails')
    with pytest.raises(urllib.error.HTTPError):  # a lost transaction row is not shown as booked
        book('Uma')
    # a room with nothing to pay is not booked, even after another room's amount was shown in the session
    book('Mala', 'HotelId=H1&RoomNo=102&RoomType=Single', labels(ROOM)[1], 'lbl_msg')
    assert rows("select count(*) from Hot_CustomerRegnDetails") == [(3,)]
