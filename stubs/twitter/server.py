#!/usr/bin/env python3
"""Stand-in for Twitter's REST API v1, serving only the user timeline that SyncMood reads:

    GET /statuses/user_timeline.xml?screen_name=NAME
    -> <statuses><status><text>...</text></status>...</statuses>, newest first; 404 for an unknown user

Posts come from a folder: one file a user, named after the user, one post a line, newest first.
The file is read at each request, so posts can be added while the program runs.

Usage: server.py PORT FOLDER   (listens on 127.0.0.1)
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape


class TimelineHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        name = parse_qs(url.query).get("screen_name", [""])[0]
        path = os.path.join(self.server.folder, os.path.basename(name))
        if url.path != "/statuses/user_timeline.xml" or not name or not os.path.isfile(path):
            self.send_error(404, "Not found")
            return
        with open(path, encoding="utf-8") as posts:
            texts = [line.rstrip("\r\n") for line in posts if line.strip()]
        body = '<?xml version="1.0" encoding="UTF-8"?>\n<statuses type="array">%s</statuses>\n' % "".join(
            "<status><text>%s</text></status>" % escape(text) for text in texts)
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), TimelineHandler)
    server.folder = sys.argv[2]
    server.serve_forever()
