#!/usr/bin/env python3
"""A stand-in for SQL Server, not SQL Server: for running IOCDayTwo where no SQL Server can be had.

It listens on 127.0.0.1:1433, runs the SQL files named on its command line into an SQLite database,
and answers Mono's SqlClient over TDS: pre-login (no encryption), login (any login is let in) and
each SQL batch, which it runs on SQLite, answering with its columns and rows as NVARCHAR text,
or with SQLite's error message as a SQL Server error.
"""
import socketserver
import sqlite3
import struct
import sys
import threading

database = sqlite3.connect(':memory:', check_same_thread=False)
for name in sys.argv[1:]:
    with open(name) as script:
        database.executescript(script.read())
lock = threading.Lock()


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def done(status, count=0):
    return struct.pack('<BHHQ', 0xFD, status, 0xC1, count)


def token(kind, body):
    return struct.pack('<BH', kind, len(body)) + body


PRELOGIN = bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2])
LOGIN = token(0xAD, b'\x01\x74\x00\x00\x04' + b_varchar('sqlserver.py') + bytes(4)) + done(0)


def run(sql):
    try:
        with lock:
            cursor = database.execute(sql)
            rows = cursor.fetchall()
    except sqlite3.Error as error:
        message = str(error)
        body = struct.pack('<IBBH', 50000, 1, 16, len(message)) + message.encode('utf-16-le')
        return token(0xAA, body + b_varchar('sqlserver.py') + b_varchar('') + struct.pack('<I', 1)) + done(2)
    if cursor.description is None:
        return done(0x10, max(cursor.rowcount, 0))
    answer = struct.pack('<BH', 0x81, len(cursor.description))
    for column in cursor.description:
        answer += struct.pack('<IHBH', 0, 1, 0xE7, 8000) + bytes.fromhex('0904D00034') + b_varchar(column[0])
    for row in rows:
        answer += b'\xD1'
        for value in row:
            if value is None:
                answer += b'\xFF\xFF'
            else:
                text = str(value).encode('utf-16-le')
                answer += struct.pack('<H', len(text)) + text
    return answer + done(0x10, len(rows))


class Session(socketserver.BaseRequestHandler):
    def receive(self, size):
        data = b''
        while len(data) < size:
            part = self.request.recv(size - len(data))
            if not part:
                raise EOFError
            data += part
        return data

    def message(self):
        payload, last = b'', False
        while not last:
            kind, status, length = struct.unpack('>BBH4x', self.receive(8))
            payload += self.receive(length - 8)
            last = status & 1
        return kind, payload

    def send(self, payload):
        chunks = [payload[i:i + 4088] for i in range(0, len(payload), 4088)] or [b'']
        for number, chunk in enumerate(chunks, 1):
            last = number == len(chunks)
            self.request.sendall(struct.pack('>BBHHBB', 4, last, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def handle(self):
        try:
            while True:
                kind, payload = self.message()
                if kind == 0x12:
                    self.send(PRELOGIN)
                elif kind == 0x10:
                    self.send(LOGIN)
                elif kind == 0x01:
                    headers = struct.unpack('<I', payload[:4])[0]
                    self.send(run(payload[headers:].decode('utf-16-le')))
        except (EOFError, ConnectionError):
            pass


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Session).serve_forever()
