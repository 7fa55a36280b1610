# Stand-in for Elasticsearch 7.17 (the search server NEST talks to): keeps the documents sent to it in
# memory and answers index/bulk/delete/search from them. Usage: server.py [port] [seed.ndjson]
import fnmatch, json, math, re, sys, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from threading import Lock
from urllib.parse import urlsplit, unquote

indices = {}  # index name -> {id: source}, in insertion order
lock = Lock()


def tokens(v):
	return re.findall(r"\w+", str(v).lower())


def norm(v):
	if isinstance(v, bool):
		return "true" if v else "false"
	if isinstance(v, (int, float)):
		return str(int(v)) if float(v).is_integer() else str(v)
	return str(v)


def values(src, field):
	if field.endswith(".keyword"):
		field = field[:-8]
	cur = [src]
	for part in field.split("."):
		nxt = []
		for c in cur:
			if isinstance(c, dict):
				key = part if part in c else next((k for k in c if k.lower() == part.lower()), None)
				if key is not None and c[key] is not None:
					v = c[key]
					nxt.extend(v if isinstance(v, list) else [v])
		cur = nxt
	return cur


def field_arg(body):
	# {"Field": {"value": x, ...}} or {"Field": x} -> (field, params)
	body = {k: v for k, v in body.items() if k not in ("boost", "_name")}
	field, p = next(iter(body.items()))
	return field, (p if isinstance(p, dict) else {"value": p, "query": p})


def bm25(docs, field, qtoks, src):
	n = len(docs)
	lens = [len(tokens(" ".join(map(str, values(d, field))))) for d in docs] or [1]
	avg = sum(lens) / len(lens) or 1
	dt = tokens(" ".join(map(str, values(src, field))))
	s = 0.0
	for t in qtoks:
		df = sum(1 for d in docs if t in tokens(" ".join(map(str, values(d, field)))))
		tf = dt.count(t)
		if tf:
			idf = math.log(1 + (n - df + 0.5) / (df + 0.5))
			s += idf * tf * 2.2 / (tf + 1.2 * (0.25 + 0.75 * len(dt) / avg))
	return s


def match_text(docs, src, fields, text, op="or"):
	qt = tokens(text)
	best = None
	for f in fields:
		dt = set()
		for v in values(src, f):
			dt.update(tokens(v))
		hit = [t for t in qt if t in dt]
		if qt and (len(hit) == len(qt) if op == "and" else hit):
			s = bm25(docs, f, qt, src)
			best = s if best is None else max(best, s)
	return best


def pattern_hit(src, field, pattern, ci=True):
	for v in values(src, field):
		v = norm(v)
		if fnmatch.fnmatchcase(v.lower() if ci else v, pattern.lower() if ci else pattern) or \
			any(fnmatch.fnmatchcase(t, pattern.lower()) for t in tokens(v)):
			return True
	return False


def evaluate(q, src, docs, doc_id):
	"""Returns the score if the document matches the query, else None."""
	if not q:
		return 1.0
	kind, body = next(iter(q.items()))
	if kind == "match_all":
		return 1.0
	if kind == "match_none":
		return None
	if kind == "bool":
		score = 0.0
		lst = lambda k: body.get(k) if isinstance(body.get(k), list) else ([body[k]] if body.get(k) else [])
		for c in lst("must"):
			s = evaluate(c, src, docs, doc_id)
			if s is None:
				return None
			score += s
		for c in lst("filter"):
			if evaluate(c, src, docs, doc_id) is None:
				return None
		for c in lst("must_not"):
			if evaluate(c, src, docs, doc_id) is not None:
				return None
		should = [s for s in (evaluate(c, src, docs, doc_id) for c in lst("should")) if s is not None]
		need = body.get("minimum_should_match", 0 if lst("must") or lst("filter") else (1 if lst("should") else 0))
		if len(should) < int(need):
			return None
		return score + sum(should)
	if kind == "constant_score":
		return None if evaluate(body["filter"], src, docs, doc_id) is None else float(body.get("boost", 1.0))
	if kind == "ids":
		return 1.0 if doc_id in [str(v) for v in body.get("values", [])] else None
	if kind == "exists":
		return 1.0 if values(src, body["field"]) else None
	if kind == "terms":
		field, wanted = next((k, v) for k, v in body.items() if k != "boost")
		wanted = {norm(w) for w in wanted}
		return 1.0 if any(norm(v) in wanted or set(tokens(v)) & wanted for v in values(src, field)) else None
	if kind == "term":
		field, p = field_arg(body)
		w = norm(p["value"])
		ci = p.get("case_insensitive")
		return 1.0 if any(norm(v) == w or (ci and norm(v).lower() == w.lower()) or
			(not field.endswith(".keyword") and w in tokens(v)) for v in values(src, field)) else None
	if kind in ("wildcard", "prefix"):
		field, p = field_arg(body)
		pat = str(p.get("value", p.get("wildcard", p.get("prefix"))))
		return 1.0 if pattern_hit(src, field, pat + "*" if kind == "prefix" else pat) else None
	if kind == "range":
		field, p = field_arg(body)
		ops = {"gt": lambda a, b: a > b, "gte": lambda a, b: a >= b, "lt": lambda a, b: a < b, "lte": lambda a, b: a <= b}
		for v in values(src, field):
			ok = True
			for op, f in ops.items():
				if op in p and p[op] is not None:
					b = p[op]
					a, b = (float(v), float(b)) if all(isinstance(x, (int, float)) for x in (v, b)) else (str(v), str(b))
					ok = ok and f(a, b)
			if ok:
				return 1.0
		return None
	if kind == "match":
		field, p = field_arg(body)
		return match_text(docs, src, [field], p["query"], p.get("operator", "or").lower())
	if kind == "match_phrase":
		field, p = field_arg(body)
		qt = tokens(p["query"])
		for v in values(src, field):
			dt = tokens(v)
			if any(dt[i:i + len(qt)] == qt for i in range(len(dt) - len(qt) + 1)):
				return bm25(docs, field, qt, src)
		return None
	if kind == "multi_match":
		return match_text(docs, src, [f.split("^")[0] for f in body.get("fields", [])] or list(src), body["query"], body.get("operator", "or").lower())
	if kind in ("query_string", "simple_query_string"):
		fields = [f.split("^")[0] for f in body.get("fields", [])] or ([body["default_field"]] if body.get("default_field") else list(src))
		words = str(body["query"]).split()
		op = "and" if "AND" in words else body.get("default_operator", "or").lower()
		hits = [any(pattern_hit(src, f, t) if "*" in t or "?" in t else match_text(docs, src, [f], t) is not None for f in fields)
			for t in words if t not in ("AND", "OR")]
		return float(sum(hits)) if hits and (all(hits) if op == "and" else any(hits)) else None
	raise ValueError("query type not supported: " + kind)


def sort_key(spec):
	if isinstance(spec, str):
		return spec, ("desc" if spec == "_score" else "asc")
	field, p = next(iter(spec.items()))
	return field, (p if isinstance(p, str) else p.get("order", "desc" if field == "_score" else "asc"))


def search(names, body):
	with lock:
		docs = [(n, i, s) for n in names for i, s in indices.get(n, {}).items()]
	srcs = [d[2] for d in docs]
	hits = []
	for n, i, s in docs:
		sc = evaluate(body.get("query"), s, srcs, i)
		if sc is not None:
			hits.append({"_index": n, "_type": "_doc", "_id": i, "_score": sc, "_source": s})
	max_score = max((h["_score"] for h in hits), default=None)
	if body.get("min_score") is not None:
		hits = [h for h in hits if h["_score"] >= body["min_score"]]
	sorts = body.get("sort")
	sorts = [sort_key(s) for s in (sorts if isinstance(sorts, list) else [sorts] if sorts else [])]
	if sorts:
		for field, order in reversed(sorts):
			val = lambda h: h["_score"] if field == "_score" else (values(h["_source"], field) or [None])[0]
			present = [h for h in hits if val(h) is not None]
			present.sort(key=lambda h: (isinstance(val(h), str), val(h)), reverse=order == "desc")
			hits = present + [h for h in hits if val(h) is None]
		for h in hits:
			h["sort"] = [h["_score"] if f == "_score" else (values(h["_source"], f) or [None])[0] for f, _ in sorts]
			if not body.get("track_scores"):
				h["_score"] = None
		max_score = None if not body.get("track_scores") else max_score
	else:
		hits.sort(key=lambda h: -h["_score"])
	total = len(hits)
	start = int(body.get("from", 0))
	page = hits[start:start + int(body.get("size", 10))]
	return {"took": 1, "timed_out": False, "_shards": {"total": 1, "successful": 1, "skipped": 0, "failed": 0},
		"hits": {"total": {"value": min(total, 10000), "relation": "eq" if total <= 10000 else "gte"},
		"max_score": max_score, "hits": page}}


def put_doc(index, doc_id, src):
	with lock:
		docs = indices.setdefault(index, {})
		doc_id = str(doc_id) if doc_id is not None else uuid.uuid4().hex[:20]
		created = doc_id not in docs
		docs[doc_id] = src
	return {"_index": index, "_type": "_doc", "_id": doc_id, "_version": 1, "result": "created" if created else "updated",
		"_shards": {"total": 1, "successful": 1, "failed": 0}, "_seq_no": 0, "_primary_term": 1}, 201 if created else 200


def delete_doc(index, doc_id):
	with lock:
		found = indices.get(index, {}).pop(str(doc_id), None) is not None
	return {"_index": index, "_type": "_doc", "_id": str(doc_id), "_version": 1, "result": "deleted" if found else "not_found",
		"_shards": {"total": 1, "successful": 1, "failed": 0}}, 200 if found else 404


def bulk(text, default_index=None):
	items, lines = [], [l for l in text.splitlines() if l.strip()]
	i = 0
	while i < len(lines):
		action, meta = next(iter(json.loads(lines[i]).items()))
		index, doc_id = meta.get("_index", default_index), meta.get("_id")
		if action == "delete":
			res, status = delete_doc(index, doc_id)
			i += 1
		else:
			src = json.loads(lines[i + 1])
			if action == "update":
				with lock:
					cur = dict(indices.get(index, {}).get(str(doc_id), {}))
				cur.update(src.get("doc", {}))
				src = cur
			res, status = put_doc(index, doc_id, src)
			i += 2
		res["status"] = status
		items.append({action: res})
	return {"took": 1, "errors": False, "items": items}


INFO = {"name": "stub", "cluster_name": "stub", "cluster_uuid": "stub-cluster",
	"version": {"number": "7.17.5", "build_flavor": "default", "build_type": "tar", "build_hash": "stub",
	"build_date": "2022-06-23T00:00:00.000Z", "build_snapshot": False, "lucene_version": "8.11.1",
	"minimum_wire_compatibility_version": "6.8.0", "minimum_index_compatibility_version": "6.0.0-beta1"},
	"tagline": "You Know, for Search"}


def read_body(h):
	if h.headers.get("Transfer-Encoding", "").lower() == "chunked":
		data = b""
		while True:
			size = int(h.rfile.readline().split(b";")[0], 16)
			if size == 0:
				h.rfile.readline()
				return data
			data += h.rfile.read(size)
			h.rfile.readline()
	return h.rfile.read(int(h.headers.get("Content-Length") or 0))


class Handler(BaseHTTPRequestHandler):
	protocol_version = "HTTP/1.1"

	def reply(self, status, obj):
		data = json.dumps(obj).encode()
		self.send_response(status)
		self.send_header("X-elastic-product", "Elasticsearch")
		self.send_header("Content-Type", "application/json; charset=UTF-8")
		self.send_header("Content-Length", str(len(data)))
		self.end_headers()
		if self.command != "HEAD":
			self.wfile.write(data)

	def handle_any(self):
		raw = read_body(self).decode("utf-8-sig")
		parts = [unquote(p) for p in urlsplit(self.path).path.split("/") if p]
		m = self.command
		try:
			if not parts:
				return self.reply(200, INFO)
			if parts[-1] == "_bulk":
				return self.reply(200, bulk(raw, parts[0] if len(parts) > 1 else None))
			if parts[-1] in ("_search", "_count"):
				names = list(indices) if len(parts) == 1 or parts[0] in ("_all", "*") else parts[0].split(",")
				res = search(names, json.loads(raw) if raw.strip() else {})
				if parts[-1] == "_count":
					res = {"count": res["hits"]["total"]["value"], "_shards": res["_shards"]}
				return self.reply(200, res)
			index = parts[0]
			if len(parts) == 1:
				if m == "HEAD" or m == "GET":
					return self.reply(200 if index in indices else 404, {index: {}} if index in indices else
						{"error": {"type": "index_not_found_exception", "index": index}, "status": 404})
				if m == "PUT":
					if index in indices:
						return self.reply(400, {"error": {"type": "resource_already_exists_exception", "index": index}, "status": 400})
					indices[index] = {}
					return self.reply(200, {"acknowledged": True, "shards_acknowledged": True, "index": index})
				if m == "DELETE":
					indices.pop(index, None)
					return self.reply(200, {"acknowledged": True})
			if parts[1] == "_refresh":
				return self.reply(200, {"_shards": {"total": 1, "successful": 1, "failed": 0}})
			if parts[1] in ("_doc", "_create"):
				doc_id = parts[2] if len(parts) > 2 else None
				if m in ("PUT", "POST"):
					res, status = put_doc(index, doc_id, json.loads(raw))
					return self.reply(status, res)
				if m == "DELETE":
					res, status = delete_doc(index, doc_id)
					return self.reply(status, res)
				src = indices.get(index, {}).get(doc_id)
				return self.reply(200 if src is not None else 404, {"_index": index, "_type": "_doc", "_id": doc_id,
					"found": src is not None, **({"_version": 1, "_source": src} if src is not None else {})})
			return self.reply(400, {"error": {"type": "illegal_argument_exception", "reason": "not supported: " + m + " " + self.path}, "status": 400})
		except (ValueError, KeyError, StopIteration, IndexError) as e:
			return self.reply(400, {"error": {"type": "parsing_exception", "reason": repr(e)}, "status": 400})

	do_GET = do_POST = do_PUT = do_DELETE = do_HEAD = handle_any

	def log_message(self, fmt, *args):
		sys.stderr.write("%s %s\n" % (self.command, self.path))


if __name__ == "__main__":
	port = int(sys.argv[1]) if len(sys.argv) > 1 else 9200
	if len(sys.argv) > 2:
		with open(sys.argv[2]) as f:
			bulk(f.read())
	ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
