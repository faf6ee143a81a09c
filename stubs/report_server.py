#!/usr/bin/env python3
"""Stand-in for the report service (http://report.example/grail/api/report/raw), which
cannot be reached here. Reached as the HTTP proxy: http_proxy=http://127.0.0.1:PORT.

Usage: python3 stubs/report_server.py [PORT]   (8080 when none; listens on 127.0.0.1)
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

REPORT_PATH = "/grail/api/report/raw"


class ReportHandler(BaseHTTPRequestHandler):
    def do_POST(self):
        # As a proxy it receives the absolute URL; the path alone is what counts.
        if urlsplit(self.path).path != REPORT_PATH:
            self.send_error(404)
            return
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if not self.headers.get("X-Data-Id"):
            self.answer(1, "missing X-Data-Id header")
            return
        try:
            records = json.loads(body.decode("utf-8"))
        except ValueError as error:
            self.answer(2, "body is not JSON: %s" % error)
            return
        if not isinstance(records, list) or not all(isinstance(r, dict) for r in records):
            self.answer(3, "body is not a JSON array of objects")
            return
        for record in records:
            print(json.dumps(record, ensure_ascii=False), flush=True)
        self.answer(0, "ok")

    def do_GET(self):
        self.send_error(404)

    def answer(self, code, message):
        data = json.dumps({"code": code, "message": message}).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        sys.stderr.write("%s\n" % (format % args))


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    print("report stand-in on 127.0.0.1:%d" % port, flush=True)
    HTTPServer(("127.0.0.1", port), ReportHandler).serve_forever()
