# Stand-in for the app's release server (https://app-downloads.example/), which can't be had here.
# Usage: download-server.py PAYLOAD FOLDER PORT [PART_SIZE]
# Publishes PAYLOAD into FOLDER as DownloadSetup reads a release (part-NNN.bin and manifest.json),
# writes the matching ReleaseInfo.cs there, then serves FOLDER over HTTPS on 127.0.0.1:PORT with a
# self-signed certificate for localhost (FOLDER/localhost.crt).
import hashlib, http.server, json, os, re, ssl, subprocess, sys, tempfile

payload, folder, port = sys.argv[1], sys.argv[2], int(sys.argv[3])
part_size = int(sys.argv[4]) if len(sys.argv) > 4 else 16777216
os.makedirs(folder, exist_ok=True)
data = open(payload, "rb").read()
parts = []
for index, start in enumerate(range(0, len(data), part_size)):
    chunk, name = data[start:start + part_size], "part-%03d.bin" % index
    open(os.path.join(folder, name), "wb").write(chunk)
    parts.append({"file": name, "size": len(chunk), "sha256": hashlib.sha256(chunk).hexdigest()})
manifest = json.dumps({"sha256": hashlib.sha256(data).hexdigest(), "size": len(data), "parts": parts}).encode()
open(os.path.join(folder, "manifest.json"), "wb").write(manifest)

keys = tempfile.mkdtemp()
key, cert = os.path.join(keys, "localhost.key"), os.path.join(folder, "localhost.crt")
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "30", "-subj", "/CN=localhost",
                "-addext", "subjectAltName=DNS:localhost", "-keyout", key, "-out", cert], check=True, capture_output=True)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(cert, key)
os.remove(key); os.rmdir(keys)


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        file = os.path.join(folder, os.path.basename(self.path.split("?")[0]))
        if not os.path.isfile(file):
            self.send_error(404)
            return
        body = open(file, "rb").read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
server.socket = context.wrap_socket(server.socket, server_side=True)
source = open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "ReleaseInfo.cs")).read()
for name, old, value in [("Base", "https://[^/]+/", "https://localhost:%d/" % port),
                         ("ManifestHash", "[0-9a-f]+", hashlib.sha256(manifest).hexdigest()),
                         ("PayloadHash", "[0-9a-f]+", hashlib.sha256(data).hexdigest()), ("PayloadSize", "[0-9]+", str(len(data)))]:
    source = re.sub(r'(%s = "?)%s' % (name, old), lambda match: match.group(1) + value, source, count=1)
# Written last, once the server listens: a waiting caller may use the release as soon as this file is there.
open(os.path.join(folder, "ReleaseInfo.cs"), "w").write(source)
server.serve_forever()
