# Stand-in for the support ticket web service (IClientWebservice, SOAP 1.1): it stores each ticket under a folder and answers with a new ticket id.
"""Usage: python3 ticket_service.py PORT FOLDER

Listens on 127.0.0.1:PORT; any path takes the service's SOAP requests (BasicHttpBinding, SOAP 1.1).
- AddTicket: stores the ticket as FOLDER/<ticket id>/ with
  ticket.json  (path, licenseNo, ticketType, subject, message, inquirer, attachment names) and
  each attachment decoded from base64 under its own name (KundenDateien.zip, LogDateien.zip).
  Answers AddTicketReturn {Success=true, Content=<ticket id>}; without a subject it answers
  {Success=false, Error=...} and stores nothing.
- Any other operation: a SOAP fault (the add-on sends only AddTicket).
Ticket ids are T000001, T000002, ... counting on from the folders already in FOLDER.
"""
import base64
import json
import os
import re
import sys
import threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/"
SERVICE_NS = "http://tickets.example/client/v1"
CONTRACT_NS = "http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice"
XSI_NS = "http://www.w3.org/2001/XMLSchema-instance"

FOLDER = "tickets"
LOCK = threading.Lock()


def child(element, name, namespace):
    """The child element name in namespace, or None."""
    return None if element is None else element.find("{%s}%s" % (namespace, name))


def text(element, name, namespace):
    """Text of a child element; None when missing or nil."""
    found = child(element, name, namespace)
    if found is None or found.get("{%s}nil" % XSI_NS) == "true":
        return None
    return found.text or ""


def next_ticket_id():
    numbers = [int(m.group(1)) for m in (re.fullmatch(r"T(\d+)", n) for n in os.listdir(FOLDER)) if m]
    return "T%06d" % (max(numbers, default=0) + 1)


def safe_name(name):
    """An attachment name as a plain file name inside the ticket folder."""
    name = os.path.basename((name or "").replace("\\", "/"))
    return name if name not in ("", ".", "..") else "Anhang"


def add_ticket(request, path):
    """Stores the ticket; returns (success, content, error)."""
    subject = text(request, "subject", SERVICE_NS)
    if not subject:
        return False, None, "Ein Ticket braucht einen Betreff."
    inquirer_element = child(request, "inquirer", SERVICE_NS)
    inquirer = None
    if inquirer_element is not None and inquirer_element.get("{%s}nil" % XSI_NS) != "true":
        inquirer = {f: text(inquirer_element, f, CONTRACT_NS)
                    for f in ("Salutation", "FirstName", "LastName", "TelNumber", "Email")}
    attachments = []
    attachment_list = child(request, "attachment", SERVICE_NS)
    if attachment_list is not None:
        for item in attachment_list.findall("{%s}AddTicketAttachment" % CONTRACT_NS):
            if item.get("{%s}nil" % XSI_NS) == "true":
                continue
            attachments.append((safe_name(text(item, "Name", CONTRACT_NS)),
                                base64.b64decode(text(item, "Content", CONTRACT_NS) or "")))
    with LOCK:
        ticket_id = next_ticket_id()
        folder = os.path.join(FOLDER, ticket_id)
        os.makedirs(folder)
        for name, data in attachments:
            with open(os.path.join(folder, name), "wb") as f:
                f.write(data)
        ticket = {
            "id": ticket_id,
            "path": path,
            "licenseNo": text(request, "licenseNo", SERVICE_NS),
            "ticketType": text(request, "ticketType", SERVICE_NS),
            "subject": subject,
            "message": text(request, "message", SERVICE_NS),
            "inquirer": inquirer,
            "attachments": [name for name, _ in attachments],
        }
        with open(os.path.join(folder, "ticket.json"), "w", encoding="utf-8") as f:
            json.dump(ticket, f, ensure_ascii=False, indent=2)
    print("ticket %s stored: %s" % (ticket_id, subject), flush=True)
    return True, ticket_id, None


def value(name, content):
    if content is None:
        return '<a:%s i:nil="true"/>' % name
    return "<a:%s>%s</a:%s>" % (name, escape(content), name)


def envelope(body):
    return ('<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP_NS, body)).encode("utf-8")


class Handler(BaseHTTPRequestHandler):
    def _send(self, status, body):
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def _fault(self, message):
        self._send(500, envelope("<s:Fault><faultcode>s:Client</faultcode><faultstring>%s</faultstring></s:Fault>"
                                 % escape(message)))

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        try:
            body = ET.fromstring(self.rfile.read(length)).find("{%s}Body" % SOAP_NS)
            request = body[0] if body is not None and len(body) else None
        except ET.ParseError as error:
            self._fault("Ungültige Anfrage: %s" % error)
            return
        if request is None or request.tag != "{%s}AddTicket" % SERVICE_NS:
            self._fault("Nicht unterstützte Operation: %s" % (request.tag if request is not None else "-"))
            return
        success, content, error = add_ticket(request, self.path)
        self._send(200, envelope(
            '<AddTicketResponse xmlns="%s"><AddTicketResult xmlns:a="%s" xmlns:i="%s">%s%s<a:Success>%s</a:Success>'
            '</AddTicketResult></AddTicketResponse>'
            % (SERVICE_NS, CONTRACT_NS, XSI_NS, value("Content", content), value("Error", error),
               "true" if success else "false")))

    def log_message(self, format, *args):
        pass


def main():
    global FOLDER
    if len(sys.argv) != 3:
        sys.exit("usage: ticket_service.py PORT FOLDER")
    FOLDER = sys.argv[2]
    os.makedirs(FOLDER, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("ticket service stand-in on http://127.0.0.1:%d/, tickets in %s" % (server.server_port, FOLDER), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
