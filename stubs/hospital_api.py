# Stand-in for the hospital network's web API: GET /api/hospital answers the rows of the stand-in HOSxP database's hospcode table, read at each request.
import json
import subprocess
from http.server import BaseHTTPRequestHandler, HTTPServer

QUERY = ['mysql', '--batch', '--raw', '--skip-column-names', '-h', '127.0.0.1', '-u', 'rxlink', '-prxlink', 'hosxp',
         '-e', 'SELECT hospcode, name FROM hospcode ORDER BY hospcode']


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path != '/api/hospital':
            self.send_error(404)
            return
        out = subprocess.run(QUERY, check=True, capture_output=True, text=True).stdout
        rows = [line.split('\t') for line in out.splitlines()]
        body = json.dumps([{'hospcode': code, 'name': name} for code, name in rows]).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', 7099), Handler).serve_forever()
