#!/usr/bin/env python3
"""Stand-in for the outside hosts the program reads, serving on 127.0.0.1 only.

- The fund API: GET /v1/fund?code=a,b,... answers one item for each known code, in the
  order asked, with the estimate stamped at the time of the answer. Unknown codes are left out.
- The novel site: any other GET serves the files under site/ (404 for a missing one).

Usage: python3 stubs/server.py PORT
"""
import json
import os
import sys
from datetime import datetime
from functools import partial
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

# code -> (name, estimated worth, estimated growth in percent)
FUNDS = {
    "000001": ("华夏成长混合", "1.2345", "0.52"),
    "110022": ("易方达消费行业股票", "4.1020", "-1.37"),
    "161725": ("招商中证白酒指数", "1.0873", "2.08"),
}


class Handler(SimpleHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path != "/v1/fund":
            return super().do_GET()
        codes = ",".join(parse_qs(url.query).get("code", [])).split(",")
        now = datetime.now().strftime("%Y-%m-%d %H:%M:%S")
        data = [{"code": c, "name": FUNDS[c][0], "expectWorth": FUNDS[c][1],
                 "expectGrowth": FUNDS[c][2], "expectWorthDate": now}
                for c in codes if c in FUNDS]
        # Compact, with no spaces: the panel cuts the text at '[', ']' and ',{'.
        body = json.dumps({"code": 200, "message": "success", "data": data},
                          ensure_ascii=False, separators=(",", ":")).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    site = os.path.join(os.path.dirname(os.path.abspath(__file__)), "site")
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), partial(Handler, directory=site))
    server.serve_forever()
