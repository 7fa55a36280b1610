# Stand-in for the outside catalogue API that the shop's EBClient calls (search/*, details/*, info/*, product/*):
# answers each path from data.json, filtered by the request. Usage: server.py [port] [data.json]
import json, os, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

DATA = json.load(open(sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(__file__), "data.json")))
PREFIX = DATA["PrefixImg"]
CATS = {c["CategoryID"]: c for c in DATA["categories"]}
MFGS = {m["MfgID"]: m for m in DATA["manufacturers"]}
PRODUCTS = DATA["products"]
for p in PRODUCTS:
	c = CATS[p["CategoryID"]]
	p.update(MFG=MFGS[p["MFGID"]]["MfgName"], Category=c["CategoryName"], ParentID=c["ParentID"],
		ParentCategory=CATS[c["ParentID"]]["CategoryName"], PicUrl="product/%d.jpg" % p["PID"])
	p.setdefault("Files", [])
	p.setdefault("FAQs", [])


def key(s):
	return re.sub(r"[^a-z0-9]", "", str(s or "").lower())


def stand(s):
	return re.sub(r"[^a-z0-9]+", "-", s.lower()).strip("-")


def lower_keys(o):
	if isinstance(o, dict):
		return {k.lower(): lower_keys(v) for k, v in o.items()}
	return [lower_keys(v) for v in o] if isinstance(o, list) else o


def pdf(p):
	return next((f for f in p["Files"] if f["ResUrl"].endswith(".pdf")), {"ResName": None, "ResUrl": None})


def brief(p):  # Products / RelatedProductInfo / ReplaceProducts / Info_Products
	return {"PID": p["PID"], "PartNo": p["PartNo"], "MFGID": p["MFGID"], "MFG": p["MFG"], "Description": p["Description"],
		"Package": p["Package"], "PicUrl": p["PicUrl"], "PdfName": pdf(p)["ResName"], "PdfUrl": pdf(p)["ResUrl"], "Price": p["Price"],
		"ParentCategory": p["ParentCategory"], "Category": p["Category"], "CategoryID": p["CategoryID"]}


def row(p):  # ProductResponse / SearchListDto / AttributeTableDto
	return {"PID": p["PID"], "MFGPartNo": p["PartNo"], "MFG": p["MFG"], "MFGID": p["MFGID"], "EnName": MFGS[p["MFGID"]].get("EnName", p["MFG"]),
		"Category": p["Category"], "CategoryID": p["CategoryID"], "ParentCategory": p["ParentCategory"], "ParentID": p["ParentID"],
		"Package": p["Package"], "Description": p["Description"], "PicUrl": p["PicUrl"], "PicUrlList": [p["PicUrl"]],
		"PdfUrl": pdf(p)["ResUrl"], "PdfName": pdf(p)["ResName"], "IsRoHS": p["IsRoHS"], "PrefixImg": PREFIX,
		"ProductAttributes": attrs(p)}


def attrs(p):
	return [{"AttributeName": n, "AttributeValue": v, "Sort": i, "TypeID": None, "TypeName": None} for i, (n, v) in enumerate(p["Attributes"].items())]


def model(p):  # ProductModel / ComparisonPro
	files = {}
	for f in p["Files"]:
		files.setdefault(f["TypeName"], []).append({"ResName": f["ResName"], "ResUrl": f["ResUrl"]})
	return {"PID": p["PID"], "PartNo": p["PartNo"], "MFG": p["MFG"], "MFGID": p["MFGID"], "Category": p["Category"],
		"CategoryID": p["CategoryID"], "ParentCategory": p["ParentCategory"], "ParentID": p["ParentID"], "Package": p["Package"],
		"Description": p["Description"], "PicUrl": p["PicUrl"], "PdfUrl": pdf(p)["ResUrl"], "IsRoHS": p["IsRoHS"], "PicList": [p["PicUrl"]],
		"AttributeDetails": attrs(p), "ResFilesGroup": [{"TypeName": t, "ResFiles": fs} for t, fs in files.items()], "FAQs": p["FAQs"]}


def find(pid=None, part=None, mfg=None):
	return next((p for p in PRODUCTS if p["PID"] == pid), None) or \
		next((p for p in PRODUCTS if part and key(p["PartNo"]) == key(part) and (not mfg or key(p["MFG"]) == key(mfg))), None)


def filtered(q, skip_attr=None):
	"""Products matching the search fields shared by the search/* requests."""
	res = []
	for p in PRODUCTS:
		kw = key(q.get("keyword"))
		if kw and (key(p["PartNo"]) != kw if q.get("isprecise") else kw not in key(p["PartNo"])):
			continue
		if (q.get("categoryid") or 0) > 0 and q["categoryid"] not in (p["CategoryID"], p["ParentID"]):
			continue
		if (q.get("parentid") or 0) > 0 and q["parentid"] != p["ParentID"]:
			continue
		if q.get("mfgid") and p["MFGID"] not in q["mfgid"]:
			continue
		if q.get("isstocknum") and p["Stock"] <= 0:
			continue
		if any(a.get("attributevalues") and a["attributename"] != skip_attr and p["Attributes"].get(a["attributename"]) not in a["attributevalues"]
			for a in q.get("attributes") or []):
			continue
		res.append(p)
	return res


def page(items, q):
	size = q.get("limit") or 20
	start = ((q.get("page") or 1) - 1) * size
	return items[start:start + size], -(-len(items) // size)


def counts(items, f):
	out = {}
	for i in items:
		out[f(i)] = out.get(f(i), 0) + 1
	return out


def attribute_values(items, name):
	return [{"Value": v, "Number": n} for v, n in counts([p for p in items if name in p["Attributes"]], lambda p: p["Attributes"][name]).items()]


def related(p, limit, cid=None, mfg=None):
	items = [o for o in PRODUCTS if o["PID"] != p and (o["CategoryID"] == cid or key(o["MFG"]) == key(mfg))]
	infos = [brief(o) for o in items[:limit or 20]]
	return {"RelatedProductInfos": infos, "Products": infos, "Keywords": None, "ProductCount": len(items), "PrefixImg": PREFIX}


def replacements(p, limit):
	same = [o for o in PRODUCTS if o["PID"] != p["PID"] and o["CategoryID"] == p["CategoryID"]]
	items = [o for o in same if o["Package"] == p["Package"]] or same
	return {"ReplaceProducts": [brief(o) for o in items[:limit or 10]], "ProductCount": len(items), "PrefixImg": PREFIX,
		"Attributes": [{"Name": n, "Values": [v]} for n, v in p["Attributes"].items()]}


def associate(prefix, limit):
	items = [p for p in PRODUCTS if key(p["PartNo"]).startswith(key(prefix))] if key(prefix) else []
	return {"Products": [brief(p) for p in items[:limit or 10]], "Keywords": prefix, "ProductCount": len(items), "PrefixImg": PREFIX}


def children(parent_id, items):
	n = counts(items, lambda p: p["CategoryID"])
	return [{"CategoryID": c["CategoryID"], "ParentID": parent_id, "StandCategory": stand(c["CategoryName"]),
		"ParentCategory": CATS[parent_id]["CategoryName"], "CategoryName": c["CategoryName"], "Number": n.get(c["CategoryID"], 0)}
		for c in CATS.values() if c["ParentID"] == parent_id]


def mfg_by_name(name):
	return next((m for m in MFGS.values() if name and key(name) in (key(m["MfgName"]), key(m.get("EnName")))), None)


def mfg_details(q):
	m = mfg_by_name(q.get("standmfg")) or mfg_by_name(q.get("enname"))
	if m is None:
		return None
	items = [p for p in PRODUCTS if p["MFGID"] == m["MfgID"]]
	groups = []
	for pid, n in counts(items, lambda p: p["ParentID"]).items():
		subs = [{"CategoryID": c["CategoryID"], "ParentID": pid, "StandCategoryName": c["StandCategory"], "CategoryName": c["CategoryName"],
			"ParentName": c["ParentCategory"], "Number": c["Number"]} for c in children(pid, items) if c["Number"]]
		groups.append({"ParentName": CATS[pid]["CategoryName"], "Number": n, "Info_MfgCategorys": subs})
	target = MFGS.get(m.get("RedirectTo"))
	return {"MFGID": m["MfgID"], "MfgName": m["MfgName"], "MfgIconPath": m["MfgIconPath"], "MfgUrl": m.get("MfgUrl"),
		"MfgAlias": m.get("MfgAlias"), "Description": m.get("Description"), "Phone": m.get("Phone"), "Email": None, "Fax": None,
		"CAGECode": None, "DUNSNumber": None, "Distributors": None, "Twitter": None, "Facebook": None, "Youtube": None,
		"PrefixImg": PREFIX, "BusinessHistorys": [], "ProductCategories": groups,
		"RedirectMfgModel": {"MFGID": target["MfgID"], "MfgName": target["MfgName"], "EnName": target.get("EnName", target["MfgName"])} if target else None}


def category_detail(q):
	c = next((c for c in CATS.values() if key(c["CategoryName"]) == key(q.get("standcategory"))), None)
	if c is None:
		return None
	items = [p for p in PRODUCTS if c["CategoryID"] in (p["CategoryID"], p["ParentID"])]
	return {"Mfgs": [{"MFG": m, "Number": n} for m, n in counts(items, lambda p: p["MFG"]).items()],
		"Categories": children(c["CategoryID"], items), "Products": [brief(p) for p in page(items, q)[0]], "PrefixImg": PREFIX,
		"Info_ParentCategory": {"CategoryID": c["CategoryID"], "CategoryName": c["CategoryName"], "Number": len(items), "Description": c.get("Description")}}


def category_by_parent(q):
	parent = CATS.get(q.get("parentid"))
	if parent is None:
		return None
	items = [p for p in PRODUCTS if p["ParentID"] == parent["CategoryID"] and (not q.get("mfgid") or p["MFGID"] == q["mfgid"])]
	resps = [{"Category": c["CategoryName"], "Number": c["Number"]} for c in children(parent["CategoryID"], items) if c["Number"]]
	return {"Info_CategoryResps": resps, "TotalCount": len(items), "ParentCategory": parent["CategoryName"]}


def all_categories():
	tops = [c for c in CATS.values() if c["ParentID"] == 0]
	return {"Info_AllCategories": [{"CategoryID": c["CategoryID"], "StandCategory": stand(c["CategoryName"]), "CategoryName": c["CategoryName"],
		"Info_ChildCategories": children(c["CategoryID"], PRODUCTS), "TotalCount": sum(1 for p in PRODUCTS if p["ParentID"] == c["CategoryID"])}
		for c in tops], "ResultCount": len(tops)}


def all_mfgs():
	n = counts(PRODUCTS, lambda p: p["MFGID"])
	return [{"MfgID": m["MfgID"], "MfgName": m["MfgName"], "MfgIconPath": m["MfgIconPath"], "PrefixImg": PREFIX, "Number": n.get(m["MfgID"], 0),
		"EnName": m.get("EnName", m["MfgName"]), "OldMFGID": m["OldMFGID"]} for m in MFGS.values()]


def mfg_parent_categories(names):
	out = []
	for name in names or []:
		m = mfg_by_name(name)
		if m:
			parents = {p["ParentCategory"] for p in PRODUCTS if p["MFGID"] == m["MfgID"]}
			out.append({"MfgID": m["MfgID"], "MfgName": m["MfgName"], "MfgIconPath": m["MfgIconPath"], "MfgUrl": m.get("MfgUrl"), "ParentCategory": sorted(parents)})
	return out


def attribute_table(q):
	items = filtered(q)
	rows, pages = page(items, q)
	names = []
	for p in items:
		names += [n for n in p["Attributes"] if n not in names]
	return {"AttributeTables": [row(p) for p in rows], "AttributeNames": names, "TotalPage": pages, "TotalResult": len(items), "PrefixImg": PREFIX}


def search_products(q):
	items = filtered(q)
	rows, pages = page(items, q)
	return {"SearchListDtos": [row(p) for p in rows], "TotalPage": pages, "TotalResult": len(items), "PrefixImg": PREFIX}


def attribute_sync(q):
	items = filtered(q)
	names = counts([n for p in items for n in p["Attributes"]], lambda n: n)
	return {"Attributes": [{"Name": n, "Number": c, "AttributesValues": attribute_values(filtered(q, n), n), "Sort": i, "TypeID": 0, "TypeName": None}
		for i, (n, c) in enumerate(names.items())]}


def detail_all(q):
	d = q.get("detailsparameters") or {}
	p = find(d.get("pid"), d.get("mfgpartno"), d.get("mfg"))
	if p is None:
		return None
	moved = key(d.get("mfgpartno")) != key(p["PartNo"]) or key(d.get("mfg")) != key(p["MFG"])
	return {"DatailsDto": {"ProductModel": model(p), "PrefixImg": PREFIX},
		"RelatedProductDto": related(p["PID"], q.get("relatedproductcount"), p["CategoryID"], p["MFG"]),
		"OtherIncludeDto": associate(p["PartNo"][:5], q.get("associateproductcount")),
		"ReplacementDto": replacements(p, 10), "PrefixImg": PREFIX,
		"RedirectProductModel": {"PID": p["PID"], "PartNo": p["PartNo"], "MFG": p["MFG"]} if moved else None}


def pdf_auth(q):
	f = next((f for p in PRODUCTS for f in p["Files"] if q.get("path") and key(f["ResUrl"]).endswith(key(q["path"]))), None)
	return {"Path": PREFIX + f["ResUrl"]} if f else None


def by_url(urls):
	out = []
	for u in urls or []:
		m = re.search(r"-(\d+)/?$", u or "")
		p = find(int(m.group(1))) if m else None
		if p:
			out.append({"PID": p["PID"], "MFGPartNo": p["PartNo"], "MFG": p["MFG"], "Url": u})
	return out


ROUTES = {
	"info/allcategory": lambda q: all_categories(),
	"info/allmfgs": lambda q: all_mfgs(),
	"info/mfgparentcategorys": mfg_parent_categories,
	"info/mfgdetails": mfg_details,
	"info/categorydetail": category_detail,
	"info/getcategorybyparentid": category_by_parent,
	"search/searchproducts": search_products,
	"search/attributetable": attribute_table,
	"search/attributesyncv2": attribute_sync,
	"search/getattrvaluebyname": lambda q: {"AttributesValues": attribute_values(filtered(q, q.get("attrname")), q.get("attrname"))},
	"search/mfgsync": lambda q: {"MFGs": [{"MFGID": m, "MFG": MFGS[m]["MfgName"], "MFGNumber": n, "MfgIconPath": MFGS[m]["MfgIconPath"]}
		for m, n in counts(filtered(q), lambda p: p["MFGID"]).items()]},
	"search/categorysync": lambda q: {"CategoryResps": [{"CategoryID": c, "Category": CATS[c]["CategoryName"], "CategoryNumber": n,
		"ParentID": CATS[c]["ParentID"], "ParentCategory": CATS[CATS[c]["ParentID"]]["CategoryName"]}
		for c, n in counts(filtered(q), lambda p: p["CategoryID"]).items()]},
	"search/searchprototalcount": lambda q: {"TotalCount": len(filtered(q))},
	"details/associate": lambda q: associate(q.get("prepartno"), q.get("limit")),
	"details/relatedproduct": lambda q: related(q.get("pid"), q.get("limit"), q.get("categoryid"), q.get("mfg")),
	"details/replacements": lambda q: (lambda p: replacements(p, q.get("limit")) if p else None)(find(q.get("pid"), q.get("mfgpartno"), q.get("mfg"))),
	"details/prodetails": lambda q: (lambda p: {"ProductModel": model(p), "PrefixImg": PREFIX} if p else None)(find(q.get("pid"), q.get("mfgpartno"), q.get("mfg"))),
	"details/productdetailalljak": detail_all,
	"product/getproducts": lambda q: [row(p) for r in q.get("productrequsts") or [] for p in [find(r.get("pid"), r.get("mfgpartno"), r.get("mfg"))] if p],
	"product/comparison": lambda q: {"ComparisonPros": [model(p) for r in q.get("parameterspidpartnos") or []
		for p in [find(r.get("pid"), r.get("partno"))] if p][:q.get("limit") or 5], "PrefixImg": PREFIX},
	"product/getproductbyurlsync": by_url,
	"product/getpdfauth": pdf_auth,
}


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

	def handle_any(self):
		raw = read_body(self).decode("utf-8-sig")
		route = ROUTES.get(urlsplit(self.path).path.strip("/").lower())
		status, body = (404, {"error": "unknown path " + self.path}) if route is None else (200, route(lower_keys(json.loads(raw)) if raw.strip() else {}))
		data = json.dumps(body).encode()
		self.send_response(status)
		self.send_header("Content-Type", "application/json; charset=utf-8")
		self.send_header("Content-Length", str(len(data)))
		self.end_headers()
		self.wfile.write(data)

	do_GET = do_POST = handle_any

	def log_message(self, fmt, *args):
		sys.stderr.write("%s %s\n" % (self.command, self.path))


if __name__ == "__main__":
	ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5080), Handler).serve_forever()
