#!/usr/bin/env python3
"""The AWS stand-in server: moto's server, plus the Query API calls moto lacks.

    python3 stubs/aws-server/server.py -p 5000      (binds 127.0.0.1 unless -H is given)

A Query API request (a form POST with Action=...) whose signing service and Action are named in
the HANDLERS of a sibling module extra_<service>.py is answered by that handler, on moto's own
state where moto keeps one; everything else goes to moto.
"""
import argparse
import glob
import importlib
import io
import os
import re
import sys
from urllib.parse import parse_qsl

from moto.moto_api._internal import mock_random
from moto.moto_server.werkzeug_app import DomainDispatcherApplication, create_backend_app
from werkzeug.serving import run_simple

# A task has no expression language, so a later step can only name an id (an EC2 instance, an SQS
# receipt handle) that it can know: moto's ids are seeded, the same on every fresh start.
SEED = 42

HERE = os.path.dirname(os.path.abspath(__file__))
CREDENTIAL = re.compile(r"Credential=[^/]+/\d{8}/([^/]+)/([^/]+)/aws4_request")


def load_handlers():
    """(service, Action) -> handler(params, region) returning (status, xml text)."""
    sys.path.insert(0, HERE)
    handlers = {}
    for path in sorted(glob.glob(os.path.join(HERE, "extra_*.py"))):
        module = importlib.import_module(os.path.splitext(os.path.basename(path))[0])
        handlers.update(module.HANDLERS)
    return handlers


class Extras:
    """WSGI middleware: answers the calls in handlers, hands the rest to moto."""

    def __init__(self, app, handlers):
        self.app = app
        self.handlers = handlers

    def __call__(self, environ, start_response):
        match = CREDENTIAL.search(environ.get("HTTP_AUTHORIZATION", ""))
        if match and environ.get("REQUEST_METHOD") == "POST":
            length = int(environ.get("CONTENT_LENGTH") or 0)
            body = environ["wsgi.input"].read(length)
            environ["wsgi.input"] = io.BytesIO(body)
            params = dict(parse_qsl(body.decode("utf-8"), keep_blank_values=True))
            handler = self.handlers.get((match.group(2), params.get("Action")))
            if handler:
                status, text = handler(params, match.group(1))
                start_response(f"{status} {'OK' if status < 400 else 'Error'}",
                               [("Content-Type", "text/xml"), ("Content-Length", str(len(text.encode())))])
                return [text.encode()]
        return self.app(environ, start_response)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("-H", "--host", default="127.0.0.1")
    parser.add_argument("-p", "--port", type=int, default=5000)
    args = parser.parse_args()
    os.environ.setdefault("MOTO_PORT", str(args.port))
    mock_random.seed(SEED)
    app = Extras(DomainDispatcherApplication(create_backend_app), load_handlers())
    run_simple(args.host, args.port, app, threaded=True)


if __name__ == "__main__":
    main()
