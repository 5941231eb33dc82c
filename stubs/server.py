#!/usr/bin/env python3
# Stand-in for the server's web services (not the real ones): serves the files of stubs/www
# (a FiveM game server's dynamic.json, the stats answer, the update answer, a newer exe) and the
# support API at /destek, each ticket written to stubs/tickets/N.txt in place of the Discord message.
# Usage: python3 stubs/server.py [PORT]   (default 8765, loopback only)
import http.server, json, os, secrets, sys, threading, time

HERE = os.path.dirname(os.path.abspath(__file__))
TICKETS = os.path.join(HERE, 'tickets')
TOPICS = ('connection', 'technical', 'gameplay', 'purchase', 'report', 'other')
tokens, sends, lock = {}, {}, threading.Lock()


class Handler(http.server.SimpleHTTPRequestHandler):
    def __init__(self, *args, **kw):
        super().__init__(*args, directory=os.path.join(HERE, 'www'), **kw)

    def answer(self, code, body):
        data = json.dumps(body).encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        if self.path != '/destek':
            return super().do_GET()
        token = secrets.token_hex(16)
        with lock:
            tokens[token] = time.time()
        self.answer(200, {'token': token})

    def do_POST(self):
        if self.path != '/destek':
            return self.answer(404, {'hata': 'unavailable'})
        try:
            form = json.loads(self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8'))
        except ValueError:
            return self.answer(400, {'hata': 'invalid'})
        now, ip = time.time(), self.client_address[0]
        with lock:
            issued = tokens.get(form.get('token'))
            if issued is None:
                return self.answer(403, {'hata': 'csrf'})
            if now - issued < 3:
                return self.answer(429, {'hata': 'fast'})
            del tokens[form['token']]
            recent = sends[ip] = [t for t in sends.get(ip, []) if now - t < 600] + [now]
            if len(recent) > 3:
                return self.answer(429, {'hata': 'rate'})
        nick, message = str(form.get('nick', '')).strip(), str(form.get('mesaj', '')).strip()
        if not nick or not 20 <= len(message) <= 2000:
            return self.answer(400, {'hata': 'invalid'})
        if form.get('konu') not in TOPICS:
            return self.answer(400, {'hata': 'topic'})
        if form.get('onay') is not True:
            return self.answer(400, {'hata': 'consent'})
        try:
            with lock:
                os.makedirs(TICKETS, exist_ok=True)
                number = str(len(os.listdir(TICKETS)) + 1001)
                with open(os.path.join(TICKETS, number + '.txt'), 'w', encoding='utf-8') as f:
                    json.dump(dict({k: v for k, v in form.items() if k != 'token'}, talep=number), f, ensure_ascii=False, indent=1)
        except OSError:
            return self.answer(503, {'hata': 'unavailable'})
        self.answer(200, {'talep': number})


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
print('stub server on http://localhost:%d/' % port, flush=True)
http.server.ThreadingHTTPServer(('127.0.0.1', port), Handler).serve_forever()
