# A stand-in for the game's credit server on 127.0.0.1:<argument>; runs set http_proxy to it,
# so a request's path is the scripts' full address.
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

# [0] id, [1] name, [3] link, [4] package, [6-8] Android ad ids, [9] min score, [10] user point,
# [11] min score 2, [12] user point 2, [15] rewarded-video coins, [16-18] iOS ad ids
GAMES = {
    "9": [9, "Block Tower", "", "http://games.example/block-tower", "com.example.blocktower", "",
          "banner-9-android", "interstitial-9-android", "rewarded-9-android", 100, 5, 200, 10, "", "", 25,
          "banner-9-ios", "interstitial-9-ios", "rewarded-9-ios"],
}
unique_ids = {}
credits = {}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers["Content-Length"])))
        if "/credit_point/" in self.path:
            device = body["deviceId"]
            uid = unique_ids.setdefault(device, "U%d" % (len(unique_ids) + 1)) if device else ""
            self.answer({"response": "true" if device else "false",
                         "message": "ok" if device else "no device id",
                         "unique_id": uid,
                         "advertise": GAMES[body["Game_id"]]})
        else:
            uid = body["unique_id"]
            known = body["Game_Package"] == GAMES[str(body["Game_Id"])][4]
            if known:
                credits[uid] = credits.get(uid, 0) + body["Coin" if "/credit_add_score/" in self.path else "Game_Credit"]
            self.answer({"response": "true" if known else "false", "total": credits.get(uid, 0)})

    def answer(self, data):
        text = json.dumps(data).encode()
        self.send_response(200)
        self.send_header("Content-Length", str(len(text)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(text)


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print("listening", flush=True)
server.serve_forever()
