"""Stands in for the SimpleDB calls moto lacks, on moto's own sdb domains: DeleteAttributes,
DomainMetadata, conditional PutAttributes and DeleteAttributes (Expected), and Select."""
import base64
import re
import time
import uuid
from xml.sax.saxutils import escape

from moto.core import DEFAULT_ACCOUNT_ID
from moto.sdb.models import sdb_backends

NS = "http://sdb.amazonaws.com/doc/2009-04-15/"


class SdbError(Exception):
    def __init__(self, status, code, message):
        super().__init__(message)
        self.status, self.code, self.message = status, code, message


def invalid(expression):
    return SdbError(400, "InvalidQueryExpression", f"The specified query expression syntax is not valid: {expression}")


def calls(fn):
    """A handler: fn's result XML in SimpleDB's answer, or SimpleDB's error answer."""
    def handle(params, region):
        request_id = str(uuid.uuid4())
        try:
            action, body = fn(params, sdb_backends[DEFAULT_ACCOUNT_ID][region])
        except SdbError as e:
            return e.status, (f"<Response><Errors><Error><Code>{e.code}</Code><Message>{escape(e.message)}</Message>"
                              f"</Error></Errors><RequestID>{request_id}</RequestID></Response>")
        result = f"<{action}Result>{body}</{action}Result>" if body is not None else ""
        return 200, (f'<{action}Response xmlns="{NS}">{result}<ResponseMetadata><RequestId>{request_id}</RequestId>'
                     f"<BoxUsage>0.0000219907</BoxUsage></ResponseMetadata></{action}Response>")
    return handle


def domain_of(backend, name):
    if name not in backend.domains:
        raise SdbError(400, "NoSuchDomain", "The specified domain does not exist.")
    return backend.domains[name]


def members(params, prefix):
    """Attribute.1.Name=a&Attribute.1.Value=b... as [{"Name": "a", "Value": "b"}, ...] in order."""
    found = {}
    for key, value in params.items():
        match = re.fullmatch(re.escape(prefix) + r"\.(\d+)\.(\w+)", key)
        if match:
            found.setdefault(int(match.group(1)), {})[match.group(2)] = value
    return [found[n] for n in sorted(found)]


def values_of(item):
    names = {}
    for attribute in item.attributes if item else []:
        names.setdefault(attribute["Name"], []).append(attribute["Value"])
    return names


def check_expected(params, item):
    expected = (members(params, "Expected") or [{k[9:]: v for k, v in params.items() if k.startswith("Expected.")}])[0]
    if "Name" not in expected:
        return
    values = values_of(item).get(expected["Name"], [])
    if expected.get("Exists", "true").lower() == "false":
        if values:
            raise SdbError(409, "ConditionalCheckFailed", f"Conditional check failed. Attribute ({expected['Name']}) value exists")
    elif not values:
        raise SdbError(404, "AttributeDoesNotExist", f"Attribute ({expected['Name']}) does not exist")
    elif "Value" in expected and values != [expected["Value"]]:
        raise SdbError(409, "ConditionalCheckFailed", f"Conditional check failed. Attribute ({expected['Name']}) value is ({values[0]}) but was expected ({expected['Value']})")


@calls
def put_attributes(params, backend):
    domain = domain_of(backend, params.get("DomainName"))
    check_expected(params, domain.items.get(params.get("ItemName")))
    attributes = [{"Name": a["Name"], "Value": a.get("Value", ""), "Replace": a.get("Replace", "").lower() == "true"}
                  for a in members(params, "Attribute")]
    backend.put_attributes(params["DomainName"], params.get("ItemName"), attributes)
    return "PutAttributes", None


@calls
def delete_attributes(params, backend):
    domain = domain_of(backend, params.get("DomainName"))
    name = params.get("ItemName")
    item = domain.items.get(name)
    check_expected(params, item)
    if item is None:
        return "DeleteAttributes", None
    for gone in members(params, "Attribute"):
        item.attributes = [a for a in item.attributes
                           if a["Name"] != gone["Name"] or ("Value" in gone and a["Value"] != gone["Value"])]
    if not members(params, "Attribute") or not item.attributes:
        del domain.items[name]
    return "DeleteAttributes", None


@calls
def domain_metadata(params, backend):
    items = {name: values_of(item) for name, item in domain_of(backend, params.get("DomainName")).items.items() if item.attributes}
    names = {name for values in items.values() for name in values}
    all_values = [v for values in items.values() for vs in values.values() for v in vs]
    numbers = {
        "ItemCount": len(items), "ItemNamesSizeBytes": sum(len(n.encode()) for n in items),
        "AttributeNameCount": len(names), "AttributeNamesSizeBytes": sum(len(n.encode()) for n in names),
        "AttributeValueCount": len(all_values), "AttributeValuesSizeBytes": sum(len(v.encode()) for v in all_values),
        "Timestamp": int(time.time()),
    }
    return "DomainMetadata", "".join(f"<{k}>{v}</{k}>" for k, v in numbers.items())


TOKEN = re.compile(r"\s*(?:(`(?:[^`]|``)*`)|('(?:[^']|'')*'|\"(?:[^\"]|\"\")*\")|(<=|>=|!=|=|<|>|,|\(|\)|\*)|([\w.$-]+))")
OPS = {
    "=": lambda v, x: v == x, "!=": lambda v, x: v != x, "<": lambda v, x: v < x, ">": lambda v, x: v > x,
    "<=": lambda v, x: v <= x, ">=": lambda v, x: v >= x,
    "like": lambda v, x: re.fullmatch(".*".join(re.escape(p) for p in x.split("%")), v, re.S) is not None,
}


def tokens(expression):
    """(kind, text): kind is name, value, op or word (keywords match in any case); quotes are taken off."""
    out, pos = [], 0
    while expression[pos:].strip():
        match = TOKEN.match(expression, pos)
        if not match:
            raise invalid(expression)
        pos = match.end()
        name, value, op, word = match.groups()
        if name:
            out.append(("name", name[1:-1].replace("``", "`")))
        elif value:
            out.append(("value", value[1:-1].replace(value[0] * 2, value[0])))
        elif op:
            out.append(("op", op))
        else:
            out.append(("word", word))
    return out


class Query:
    """select output from domain [where ...] [order by name [asc|desc]] [limit n]."""

    def __init__(self, expression):
        self.expression, self.tokens, self.pos = expression, tokens(expression), 0
        self.expect("select")
        if self.take("op", "*"):
            self.output = "*"
        elif self.take("word", "count"):
            for text in "(*)":
                self.expect("op", text)
            self.output = "count"
        elif self.item_name():
            self.output = "itemName"
        else:
            self.output = [self.name()]
            while self.take("op", ","):
                self.output.append(self.name())
        self.expect("from")
        self.domain = self.name()
        self.where = self.condition() if self.take("word", "where") else [[]]
        self.order = None
        if self.take("word", "order"):
            self.expect("by")
            name = "itemName()" if self.item_name() else self.name()
            descending = self.take("word", "desc")
            if not descending:
                self.take("word", "asc")
            self.order = (name, descending)
        self.limit = 100
        if self.take("word", "limit"):
            kind, text = self.next()
            if not text.isdigit() or not 1 <= int(text) <= 2500:
                raise invalid(self.expression)
            self.limit = int(text)
        if self.pos != len(self.tokens):
            raise invalid(self.expression)

    def next(self):
        if self.pos >= len(self.tokens):
            raise invalid(self.expression)
        self.pos += 1
        return self.tokens[self.pos - 1]

    def take(self, kind, text):
        if self.pos < len(self.tokens) and self.tokens[self.pos][0] == kind \
                and self.tokens[self.pos][1].lower() == text:
            self.pos += 1
            return True
        return False

    def expect(self, *wanted):
        kind, text = wanted if len(wanted) == 2 else ("word", wanted[0])
        if not self.take(kind, text):
            raise invalid(self.expression)

    def item_name(self):
        start = self.pos
        if self.take("word", "itemname") and self.take("op", "(") and self.take("op", ")"):
            return True
        self.pos = start
        return False

    def name(self):
        kind, text = self.next()
        if kind not in ("name", "word"):
            raise invalid(self.expression)
        return text

    def condition(self):
        """Or-ed groups of and-ed comparisons: [[(name, op, value), ...], ...]."""
        groups = [[self.comparison()]]
        while True:
            if self.take("word", "and"):
                groups[-1].append(self.comparison())
            elif self.take("word", "or"):
                groups.append([self.comparison()])
            else:
                return groups

    def comparison(self):
        name = "itemName()" if self.item_name() else self.name()
        if self.take("word", "is"):
            negate = self.take("word", "not")
            self.expect("null")
            return name, "is not null" if negate else "is null", None
        kind, op = self.next()
        op = op.lower()
        if kind == "value" or op not in OPS:
            raise invalid(self.expression)
        kind, value = self.next()
        if kind != "value":
            raise invalid(self.expression)
        return name, op, value

    def matches(self, item_name, values):
        def holds(name, op, value):
            found = [item_name] if name == "itemName()" else values.get(name, [])
            if op == "is null":
                return not found
            if op == "is not null":
                return bool(found)
            return any(OPS[op](v, value) for v in found)
        return any(all(holds(*c) for c in group) for group in self.where)


@calls
def select(params, backend):
    expression = params.get("SelectExpression", "")
    query = Query(expression)
    domain = domain_of(backend, query.domain)
    rows = [(name, values_of(item)) for name, item in domain.items.items() if item.attributes]
    rows = [row for row in rows if query.matches(*row)]
    if query.output == "count":
        return "Select", f"<Item><Name>Domain</Name><Attribute><Name>Count</Name><Value>{len(rows)}</Value></Attribute></Item>"
    if query.order:
        name, descending = query.order
        key = (lambda row: row[0]) if name == "itemName()" else (lambda row: min(row[1].get(name, [""])))
        rows.sort(key=key, reverse=descending)
    try:
        start = int(base64.b64decode(params.get("NextToken", "MA==")).decode())
    except ValueError:
        raise SdbError(400, "InvalidNextToken", "The specified next token is not valid.")
    page = rows[start:start + query.limit]
    body = ""
    for name, values in page:
        body += f"<Item><Name>{escape(name)}</Name>"
        for attribute, vs in values.items():
            if query.output == "*" or (query.output != "itemName" and attribute in query.output):
                body += "".join(f"<Attribute><Name>{escape(attribute)}</Name><Value>{escape(v)}</Value></Attribute>" for v in vs)
        body += "</Item>"
    if start + query.limit < len(rows):
        body += f"<NextToken>{base64.b64encode(str(start + query.limit).encode()).decode()}</NextToken>"
    return "Select", body


HANDLERS = {
    ("sdb", "PutAttributes"): put_attributes,
    ("sdb", "DeleteAttributes"): delete_attributes,
    ("sdb", "DomainMetadata"): domain_metadata,
    ("sdb", "Select"): select,
}
