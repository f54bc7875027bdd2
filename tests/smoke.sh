#!/usr/bin/env bash
# Smoke check, run by .ci/run: starts the site with the README's command, signs in as the
# administrator, follows every link of Home/Default and of the area home pages, fails on any
# answer other than 200, and stops the site at the end.
set -euo pipefail
cd "$(dirname "$0")/.."
site=http://127.0.0.1:8080
jar=$(mktemp)
page=$(mktemp)
trap './afx.sh stop; rm -f "$jar" "$page"' EXIT
./afx.sh start >/dev/null
failed=0
check() { # check PATH: GET it into $page, and note any answer but 200
  local code
  code=$(curl -s -b "$jar" -c "$jar" -o "$page" -w '%{http_code}' "$site$1")
  echo "$code $1"
  [ "$code" = 200 ] || failed=1
}
links() { grep -o '<li><a href="[^"]*"' "$page" | sed 's/.*href="//; s/"$//'; }
curl -s -b "$jar" -c "$jar" -H 'Content-Type: application/json' -d '{"userName":"admin","password":"admin"}' "$site/Home/SignInUser" |
  grep -q '"Success":true' || { echo 'The administrator could not sign in.'; exit 1; }
check /Home/Default
for area in $(links); do
  check "$area"
  for link in $(links); do
    check "$link"
  done
done
[ "$failed" = 0 ]
