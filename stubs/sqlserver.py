# Stand-in for SQL Server: speaks the part of TDS that SqlClient uses (prelogin, login, SQL batch,
# sp_executesql RPC) and runs each statement on a SQLite file.
# Usage: python3 stubs/sqlserver.py DBFILE [SQLFILE ...]   (the SQL files are run once at start)
import socket, socketserver, sqlite3, struct, sys, threading
from decimal import Decimal

COLLATION = b'\x09\x04\xd0\x00\x34'
lock = threading.Lock()


def done(kind, status, count, select=False):
    return struct.pack('<BHHQ', kind, status, 0xC1 if select else 0, count)


def bvarchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def run(sql, params, kind):
    try:
        with lock:
            cur = db.execute(sql, params)
            rows = cur.fetchall()
    except sqlite3.Error as error:
        body = struct.pack('<IBBH', 50000, 1, 16, len(str(error))) + str(error).encode('utf-16-le') + b'\0\0\1\0\0\0'
        return b'\xaa' + struct.pack('<H', len(body)) + body + done(kind, 2, 0)
    if cur.description is None:
        return done(kind, 0x10, max(cur.rowcount, 0))
    out = b'\x81' + struct.pack('<H', len(cur.description))
    for col in cur.description:
        out += struct.pack('<IHBH', 0, 1, 0xE7, 8000) + COLLATION + bvarchar(col[0])
    for row in rows:
        out += b'\xd1'
        for value in row:
            data = str(value).encode('utf-16-le')
            out += b'\xff\xff' if value is None else struct.pack('<H', len(data)) + data
    return out + done(kind, 0x10, len(rows), True)


def read_value(data, i):
    kind = data[i]
    if kind == 0xE7:  # NVARCHAR: max length, collation, length, UTF-16 text
        size, = struct.unpack_from('<H', data, i + 8)
        return (None, i + 10) if size == 0xFFFF else (data[i + 10:i + 10 + size].decode('utf-16-le'), i + 10 + size)
    i += 5 if kind == 0x6C else 3  # NUMERICN has precision and scale before the length
    size, raw = data[i - 1], data[i:i + data[i - 1]]
    if size == 0:
        return None, i
    if kind == 0x26:
        return int.from_bytes(raw, 'little', signed=True), i + size
    value = Decimal(int.from_bytes(raw[1:], 'little')).scaleb(-data[i - 2])
    return str(value if raw[0] else -value), i + size


def rpc(data):
    i = struct.unpack_from('<I', data)[0] + 6  # past ALL_HEADERS, proc id and flags
    values = []
    while i < len(data):
        name = data[i + 1:i + 1 + data[i] * 2].decode('utf-16-le')
        value, i = read_value(data, i + 2 + data[i] * 2)
        values.append((name.lstrip('@'), value))
    return run(values[0][1], dict(values[2:]), 0xFE)


class Client(socketserver.BaseRequestHandler):
    def send(self, data):
        for start in range(0, len(data), 4088):
            part = data[start:start + 4088]
            self.request.sendall(struct.pack('>BBHHBB', 4, start + 4088 >= len(data), len(part) + 8, 0, 1, 0) + part)

    def handle(self):
        while True:
            kind, data, last = None, b'', 0
            while not last:
                head = self.request.recv(8, socket.MSG_WAITALL)
                if len(head) < 8:
                    return
                kind, last, size = struct.unpack('>BBH', head[:4])
                data += self.request.recv(size - 8, socket.MSG_WAITALL)
                last &= 1
            if kind == 0x12:  # PRELOGIN: version, and encryption not supported
                self.send(b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff\x10\0\0\0\0\0\x02')
            elif kind == 0x10:  # LOGIN7: collation, LOGINACK for TDS 7.4, DONE
                ack = b'\x01\x74\x00\x00\x04' + bvarchar('SQLite stand-in') + b'\x10\0\0\0'
                self.send(b'\xe3\x08\x00\x07\x05' + COLLATION + b'\x00\xad' + struct.pack('<H', len(ack)) + ack + done(0xFD, 0, 0))
            elif kind == 0x01:
                self.send(run(data[struct.unpack_from('<I', data)[0]:].decode('utf-16-le'), {}, 0xFD))
            else:
                self.send(rpc(data))


if __name__ == '__main__':
    db = sqlite3.connect(sys.argv[1], isolation_level=None, check_same_thread=False)
    for path in sys.argv[2:]:
        db.executescript(open(path).read())
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Client).serve_forever()
