# Stand-in for the reCAPTCHA site-verify service (POST /siteverify, form fields secret, response, remoteip).
# A token passes when it starts with "pass-", the secret is the configured one and the token was not used before.
# Usage: server.py [port] [secret]   (secret default: local-site-secret, as in appsettings SiteVerify:Secret)
import json, sys
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

SECRET = sys.argv[2] if len(sys.argv) > 2 else "local-site-secret"
used = set()


def verify(secret, token):
	errors = []
	if not secret:
		errors.append("missing-input-secret")
	elif secret != SECRET:
		errors.append("invalid-input-secret")
	if not token:
		errors.append("missing-input-response")
	elif token in used:
		errors.append("timeout-or-duplicate")
	elif not token.startswith("pass-"):
		errors.append("invalid-input-response")
	ok = not errors
	if ok:
		used.add(token)
	return {"success": ok, "challenge_ts": datetime.now(timezone.utc).strftime("%Y-%m-%dT%H:%M:%SZ") if ok else None,
		"hostname": "localhost" if ok else None, "score": 0.9 if ok else 0.0, "action": "submit" if ok else None, "error-codes": errors}


class Handler(BaseHTTPRequestHandler):
	protocol_version = "HTTP/1.1"

	def do_POST(self):
		url = urlsplit(self.path)
		body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode()
		form = {**parse_qs(url.query), **parse_qs(body)}
		if url.path.rstrip("/") != "/siteverify":
			status, res = 404, {"error": "unknown path"}
		else:
			status, res = 200, verify(form.get("secret", [""])[0], form.get("response", [""])[0])
		data = json.dumps(res).encode()
		self.send_response(status)
		self.send_header("Content-Type", "application/json; charset=utf-8")
		self.send_header("Content-Length", str(len(data)))
		self.end_headers()
		self.wfile.write(data)


if __name__ == "__main__":
	ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5081), Handler).serve_forever()
