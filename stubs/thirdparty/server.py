# Stand-in for the third-party sign-in service (Google/Facebook token check): POST /verify {"token", "type"}
# answers {"userId", "email", "name"} for a token listed in users.json (and of that type, when a type is sent), else 401.
# Usage: server.py [port] [users.json]
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

USERS = json.load(open(sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(__file__), "users.json")))


class Handler(BaseHTTPRequestHandler):
	protocol_version = "HTTP/1.1"

	def do_POST(self):
		raw = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8-sig")
		req = {k.lower(): v for k, v in (json.loads(raw) if raw.strip() else {}).items()}
		user = next((u for u in USERS if self.path.rstrip("/") == "/verify" and req.get("token") and u["token"] == req["token"]
			and (not req.get("type") or u["type"].lower() == str(req["type"]).lower())), None)
		status, res = (200, {"userId": user["userId"], "email": user["email"], "name": user["name"]}) if user else (401, {"error": "invalid token"})
		data = json.dumps(res).encode()
		self.send_response(status)
		self.send_header("Content-Type", "application/json; charset=utf-8")
		self.send_header("Content-Length", str(len(data)))
		self.end_headers()
		self.wfile.write(data)


if __name__ == "__main__":
	ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5082), Handler).serve_forever()
