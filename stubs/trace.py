# Stand-in for the trace service: on 127.0.0.1, port from the argument, it answers each GET
# with a page whose ip= line is the caller's address as this server sees it.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

class Trace(BaseHTTPRequestHandler):
    def do_GET(self):
        self.send_response(200)
        self.end_headers()
        self.wfile.write(f"ip={self.client_address[0]}\n".encode())

HTTPServer(("127.0.0.1", int(sys.argv[1])), Trace).serve_forever()
