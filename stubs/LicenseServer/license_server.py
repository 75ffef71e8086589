# Stand-in for the licence server: it always refuses (no licence, no key), so the licence check stays in force.
"""Usage: python3 license_server.py PORT

Listens on 127.0.0.1:PORT.
- POST (any path, e.g. /license/ModuleCheck, /module/GetCount): JSON refusal
  {"MessageCode": 1, "Message": "..."}; MessageCode 1-9 is a warning, so the add-on keeps running
  without a licence.
- GET (any path): the registration page, saying that the registration is refused; it carries no
  licence key (a key would be an element with id "licensekey").
"""
import json
import sys
from html import escape
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

REFUSAL_CODE = 1
REFUSAL_MESSAGE = ("Die Lizenz konnte nicht bestätigt werden. "
                   "Der Lizenzserver hat die Anfrage abgelehnt.")
REGISTRATION_PAGE = """<!DOCTYPE html>
<html lang="de">
<head><meta charset="utf-8"><title>Registrierung</title></head>
<body>
<h1>Registrierung abgelehnt</h1>
<p>Die Registrierung der ComSuite wurde abgelehnt. Es wurde kein Lizenzschlüssel vergeben.</p>
<p>Angefragt: {path}</p>
</body>
</html>
"""


class Handler(BaseHTTPRequestHandler):
    def _send(self, status, content_type, body):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        # The request (form fields) is read and ignored: every request is refused.
        length = int(self.headers.get("Content-Length") or 0)
        if length:
            self.rfile.read(length)
        answer = {"MessageCode": REFUSAL_CODE, "Message": REFUSAL_MESSAGE}
        self._send(200, "application/json", json.dumps(answer, ensure_ascii=False))

    def do_GET(self):
        self._send(200, "text/html", REGISTRATION_PAGE.format(path=escape(self.path)))


def main():
    if len(sys.argv) != 2:
        sys.exit("usage: license_server.py PORT")
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("licence server stand-in (always refuses) on http://127.0.0.1:%d/" % server.server_port, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
