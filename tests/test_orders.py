# WebForm2's jobs over HTTP, against the site started as the README starts it; each test is a new session.
import html
import json
import os
import re
import signal
import socket
import subprocess
import time
import urllib.parse
import urllib.request

import pytest

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))


def free_port():
    with socket.socket() as s:
        s.bind(("127.0.0.1", 0))
        return str(s.getsockname()[1])


@pytest.fixture(scope="module")
def url():
    env = dict(os.environ, WEB_PORT=free_port(), FASTCGI_PORT=free_port())
    site = subprocess.Popen(["bash", os.path.join(ROOT, "start.sh")], env=env, stdout=subprocess.PIPE, text=True, start_new_session=True)
    url = next(line.strip() for line in site.stdout if line.startswith("http"))
    for _ in range(60):
        try:
            urllib.request.urlopen(url)
            break
        except OSError:
            time.sleep(1)
    yield url
    os.killpg(site.pid, signal.SIGTERM)
    site.wait()


class Session:
    def __init__(self, url):
        self.url = url
        self.opener = urllib.request.build_opener(urllib.request.HTTPCookieProcessor())
        self.page = self.get()

    def get(self):
        return self.opener.open(self.url).read().decode()

    # What a click on Save, Add or Delete posts: OrdersGrid's async postback from inside UpdatePanel1.
    def post(self, event_type, data, auto_comp=""):
        fields = dict(re.findall(r'name="(__\w+)" id="\w+" value="([^"]*)"', self.page))
        fields.update(ScriptManager1="UpdatePanel1|OrdersGrid", __EVENTTARGET="OrdersGrid", autoComp=auto_comp, __ASYNCPOST="true",
                      __EVENTARGUMENT=json.dumps({"eventType": event_type, "data": data}))
        request = urllib.request.Request(self.url, urllib.parse.urlencode(fields).encode(), {"X-MicrosoftAjax": "Delta=true"})
        return self.opener.open(request).read().decode()


def orders(page):
    return [tuple(html.unescape(v) for v in row) for row in re.findall(r'value="(\d+)" readonly />.*?value="([^"]*)".*?value="([^"]*)"', page)]


def test_first_get_lists_48_orders_and_the_countries(url):
    page = Session(url).page
    rows = orders(page)
    assert [int(row[0]) for row in rows] == list(range(10644, 10692))
    assert rows[0] == ("10644", "Germany", "Alfreds Futterkiste ")
    assert re.findall(r'<option value="(\w+)" data-id="(\d+)">', page) == [("Austria", "100001"), ("Australia", "20002"), ("Bangladesh", "300003")]


@pytest.mark.parametrize("auto_comp", ["", json.dumps({"text": "Austria", "ID": "100001"})])
def test_edit_changes_the_order_for_the_session(url, auto_comp):
    session = Session(url)
    response = session.post("endEdit", {"OrderID": 10644, "ShipCountry": "Austria", "ShipName": "Edited"}, auto_comp)
    assert orders(response)[0] == ("10644", "Austria", "Edited")
    assert orders(session.get())[:2] == [("10644", "Austria", "Edited"), ("10645", "Mexico", "Ana Trujillo Emparedados y helados")]


def test_add_puts_the_order_first(url):
    session = Session(url)
    session.post("endAdd", {"OrderID": 10700, "ShipCountry": "UK", "ShipName": "New"})
    rows = orders(session.get())
    assert rows[0] == ("10700", "UK", "New") and len(rows) == 49


def test_delete_removes_the_order(url):
    session = Session(url)
    session.post("endDelete", {"OrderID": 10645, "ShipCountry": "Mexico", "ShipName": "Ana Trujillo Emparedados y helados"})
    ids = [row[0] for row in orders(session.get())]
    assert "10645" not in ids and len(ids) == 47
