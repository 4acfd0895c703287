#!/bin/bash
# Starts PageServer.exe in a new folder of pages and asks it for them with curl.
exe=$(readlink -f PageServer.exe); cd "$(mktemp -d)"; echo no > s; mkdir w; cd w
echo home > index.html; mkdir sub; printf 'a\0\377\n' > "sub/a b.bin"
mono "$exe" & pid=$!
up='7i24PWS网页发布成功启动(v3.8)'
for i in $(seq 50); do grep -qF "$up" log.txt 2>/dev/null && break; sleep 0.2; done
p=0 f=0
t() { if [ "$2" = "$3" ]; then p=$((p+1)); else f=$((f+1)); echo "FAIL $1: $2"; fi; }
t start "$(grep -cF "$up" log.txt)" 1
t index "$(curl -s localhost/)" home
t file "$(curl -s localhost/sub/a%20b.bin?x=1 | cmp - "sub/a b.bin" && echo same)" same
t missing "$(curl -s -o /dev/null -w '%{http_code}' localhost/none)" 404
t outside "$(curl -s --path-as-is localhost/../s)" "404 Not Found"
exec 3<>/dev/tcp/localhost/80; exec 3<&-
t alive "$(curl -s localhost/)" home
t logged "$(grep -c 'GET /sub/a b.bin$' log.txt)" 1
kill $pid
echo "$p passed, $f failed"; [ $f = 0 ]
