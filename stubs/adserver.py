# Plain stand-in for the house-ad server: serves the ad text, a blank banner and the click link on 127.0.0.1.
import struct, sys, zlib
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

BASE = 'http://adserver.example'


def chunk(kind, data):
    return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))


PNG = (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', 300, 250, 8, 2, 0, 0, 0))
       + chunk(b'IDAT', zlib.compress((b'\0' + b'\xff' * 900) * 250)) + chunk(b'IEND', b''))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path == '/md.request.php':
            body, kind = f'ok-vg-{BASE}/click.php?id=1-vg-{BASE}/banner.png'.encode(), 'text/plain'
        elif url.path == '/banner.png':
            body, kind = PNG, 'image/png'
        elif url.path == '/click.php' and 'givelink' in parse_qs(url.query):
            body, kind = f'{BASE}/landing.html'.encode(), 'text/plain'
        else:
            return self.send_error(404)
        self.send_response(200)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


server = HTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 0), Handler)
print(server.server_address[1], flush=True)
server.serve_forever()
