#!/usr/bin/env python3
"""Stand-in for SQL Server, so that the save job can run on this machine.
It speaks the part of the TDS protocol that System.Data.SqlClient uses to log in, run a batch
and run a command with parameters (sp_executesql), on 127.0.0.1, and runs every statement in
SQLite. Usage: sqlserver.py [port, default 1433] [SQLite database file, default sms.db]"""
import datetime, socket, sqlite3, struct, sys, threading


def receive(sock, size):
    data = b''
    while len(data) < size:
        part = sock.recv(size - len(data))
        if not part:
            raise EOFError
        data += part
    return data


def read_message(sock):
    body = b''
    while True:
        kind, status, length = struct.unpack('>BBH', receive(sock, 8)[:4])
        body += receive(sock, length - 8)
        if status & 1:
            return kind, body


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16le')


def done(status, count):
    return struct.pack('<BHHQ', 0xFD, status, 0, count)


def read_parameters(body, i):
    values = []
    while i < len(body):
        name = body[i + 1:i + 1 + 2 * body[i]].decode('utf-16le')
        i += 2 + 2 * body[i]
        kind = body[i]
        if kind in (0xE7, 0xA7):
            size, = struct.unpack_from('<H', body, i + 8)
            i += 10
            value = None if size == 0xFFFF else body[i:i + size].decode('utf-16le' if kind == 0xE7 else 'cp1252')
            i += 0 if value is None else size
        elif kind == 0x6F:
            size = body[i + 2]
            i += 3
            value = None
            if size == 8:
                days, ticks = struct.unpack_from('<iI', body, i)
                value = str(datetime.datetime(1900, 1, 1) + datetime.timedelta(days, milliseconds=round(ticks * 10 / 3)))
            i += size
        else:
            raise ValueError('parameter type %#x is not handled' % kind)
        values.append((name, value))
    return values


def execute(db, sql, parameters):
    try:
        count = db.execute(sql, parameters).rowcount
        return done(0x10, count) if count >= 0 else done(0, 0)
    except sqlite3.Error as error:
        text = str(error).encode('utf-16le')
        token = struct.pack('<iBBH', 50000, 1, 16, len(text) // 2) + text + b_varchar('sqlite') + b_varchar('') + struct.pack('<i', 1)
        return b'\xaa' + struct.pack('<H', len(token)) + token + done(2, 0)


def serve(sock, path):
    db = sqlite3.connect(path, isolation_level=None)
    with sock:
        try:
            while True:
                kind, body = read_message(sock)
                if kind == 0x12:  # PRELOGIN: version, and encryption not supported
                    reply = struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xFF) + bytes(6) + b'\x02'
                elif kind == 0x10:  # LOGIN7: collation, login acknowledged
                    name = b_varchar('sqlite')
                    reply = (b'\xe3' + struct.pack('<HBB', 8, 7, 5) + bytes.fromhex('0904d00034') + b'\x00' +
                             b'\xad' + struct.pack('<HB', 9 + len(name), 1) + bytes.fromhex('74000004') + name + bytes(4) + done(0, 0))
                elif kind == 0x01:  # SQL batch, after ALL_HEADERS
                    reply = execute(db, body[struct.unpack_from('<I', body)[0]:].decode('utf-16le'), {})
                elif kind == 0x03:  # RPC: sp_executesql with statement, declarations, then the values
                    values = read_parameters(body, struct.unpack_from('<I', body)[0] + 6)
                    reply = execute(db, values[0][1], {name.lstrip('@'): value for name, value in values[2:]})
                else:
                    raise ValueError('message type %#x is not handled' % kind)
                sock.sendall(struct.pack('>BBHHBB', 4, 1, 8 + len(reply), 0, 1, 0) + reply)
        except EOFError:
            pass


server = socket.create_server(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 1433))
while True:
    connection = server.accept()[0]
    threading.Thread(target=serve, args=(connection, sys.argv[2] if len(sys.argv) > 2 else 'sms.db'), daemon=True).start()
