#!/usr/bin/env python3
"""A small working replacement for the speech server's translate_tts, reached as an HTTP proxy:
it hands the text in q to espeak-ng and answers with the WAV sound that espeak-ng makes.
Usage: speech_server.py PORT (it listens on 127.0.0.1 only)."""
import subprocess, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit


class Speech(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        text = parse_qs(url.query).get('q', [''])[0]
        if not url.path.endswith('/translate_tts') or not text:
            self.send_error(404)
            return
        sound = subprocess.run(['espeak-ng', '--stdout', text], capture_output=True, check=True).stdout
        self.send_response(200)
        self.send_header('Content-Type', 'audio/wav')
        self.send_header('Content-Length', str(len(sound)))
        self.end_headers()
        self.wfile.write(sound)

    def log_message(self, *args):
        pass


HTTPServer(('127.0.0.1', int(sys.argv[1])), Speech).serve_forever()
