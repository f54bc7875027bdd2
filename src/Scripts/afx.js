// The site's one shared script. Every page posts JSON to its controller through afx.post, and a
// list page hands afx.list its controller's path: the page holds a table with id "list" (its head
// cells name their record members in data-member, its rows carry their key in data-id), a New
// button with id "new", and the Edit partial's form with id "edit", whose fields are named after
// the record's members and which holds a Delete button with id "delete" (where the controller has
// Delete) and a Test button with id "test" (where it has TestConnection).
var afx = (function () {
    'use strict';

    var msDate = /^\/Date\((-?\d+)\)\/$/;

    // MVC writes dates as "/Date(ms)/": the date that such a text stands for, or null.
    function msDateOf(value) {
        var match = typeof value === 'string' && msDate.exec(value);
        return match ? new Date(Number(match[1])) : null;
    }

    // MVC's model binder cannot read "/Date(ms)/" back: dates go as ISO text.
    function isoDates(key, value) {
        var date = msDateOf(value);
        return date ? date.toISOString() : value;
    }

    function dateText(value) {
        var date = msDateOf(value);
        return date ? date.toISOString().slice(0, 16).replace('T', ' ') : value;
    }

    // Whether a select's option stands for the value; a multiple select's value is a list of
    // records, matched on the member that its data-key names.
    function holds(field, value, option) {
        return [].concat(value === null || value === undefined ? [] : value).some(function (item) {
            return String(field.multiple ? item[field.getAttribute('data-key')] : item) === option.value;
        });
    }

    // Get actions HTML-encode some text; a field marked data-decode shows and sends it decoded.
    function decode(text) {
        var area = document.createElement('textarea');
        area.innerHTML = text;
        return area.value;
    }

    // Posts data as JSON and hands done the parsed answer, or null when the answer is empty.
    function post(url, data, done) {
        var request = new XMLHttpRequest();
        request.open('POST', url);
        request.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        request.onload = function () {
            var answer;
            try {
                answer = request.responseText ? JSON.parse(request.responseText) : null;
            } catch (e) {
                answer = { Success: false, Message: 'The server answered ' + request.status + ' ' + request.statusText + '.' };
            }
            done(answer);
        };
        request.send(JSON.stringify(data || {}, isoDates));
    }

    // Shows a text in the layout's message line.
    function say(text) {
        document.getElementById('message').textContent = text || '';
    }

    // Save, Delete and Test answer Success and Message, or result and errorMessage; an empty
    // answer means that the action had nothing to report.
    function show(answer, successText) {
        var success = !answer || (answer.Success !== undefined ? answer.Success : answer.result);
        say(success ? successText : answer.Message || answer.errorMessage);
        return success;
    }

    // The named fields of a form as an object, as the sign-in pages post them.
    function values(form) {
        var value = {};
        [].forEach.call(form.elements, function (field) {
            if (field.name) {
                value[field.name] = field.value;
            }
        });
        return value;
    }

    // options: url, the controller's path; key, the record's key member; newId, the id for which
    // Get answers a blank record (0 unless given); listData, a function giving GetList's data.
    function list(options) {
        var table = document.getElementById('list'), form = document.getElementById('edit'), record = null;
        var remove = document.getElementById('delete'), test = document.getElementById('test');
        var newId = options.newId === undefined ? 0 : options.newId;

        function text(member, value) {
            var field = form.elements[member];
            if (field && field.tagName === 'SELECT') {
                return [].filter.call(field.options, function (option) { return holds(field, value, option); })
                    .map(function (option) { return option.text; }).join(', ');
            }
            if (typeof value === 'boolean') {
                return value ? 'Yes' : 'No';
            }
            return value === null || value === undefined ? '' : String(dateText(value));
        }

        function render(rows) {
            var body = table.tBodies[0];
            var members = [].map.call(table.tHead.rows[0].cells, function (cell) { return cell.getAttribute('data-member'); });
            body.innerHTML = '';
            (rows || []).forEach(function (row) {
                var line = body.insertRow();
                line.setAttribute('data-id', row[options.key]);
                members.forEach(function (member) {
                    line.insertCell().textContent = member ? text(member, row[member]) : '';
                });
            });
        }

        function refresh() {
            post(options.url + '/GetList', options.listData ? options.listData() : {}, render);
        }

        function fill() {
            [].forEach.call(form.elements, function (field) {
                var value = record[field.name];
                if (!field.name) {
                    return;
                } else if (field.type === 'checkbox') {
                    field.checked = !!value;
                } else if (field.multiple) {
                    [].forEach.call(field.options, function (option) { option.selected = holds(field, value, option); });
                } else {
                    // A hidden field keeps a date as the server takes it back.
                    field.value = value === null || value === undefined ? '' : field.hasAttribute('data-decode') ? decode(value) :
                        field.type === 'hidden' ? isoDates(null, value) : dateText(value);
                    if (field.selectedIndex < 0) {
                        field.selectedIndex = 0;
                    }
                }
            });
        }

        function load(id) {
            post(options.url + '/Get', { id: id }, function (value) {
                record = value;
                fill();
                form.hidden = false;
                if (remove) {
                    remove.hidden = String(id) === String(newId);
                }
                say('');
            });
        }

        // The loaded record with the form's values over it; a multiple select gives a list of
        // records that carry only their key.
        function collect() {
            var value = JSON.parse(JSON.stringify(record));
            [].forEach.call(form.elements, function (field) {
                if (!field.name) {
                    return;
                }
                value[field.name] = field.type === 'checkbox' ? field.checked : !field.multiple ? field.value :
                    [].filter.call(field.options, function (option) { return option.selected; }).map(function (option) {
                        var item = {};
                        item[field.getAttribute('data-key')] = option.value;
                        return item;
                    });
            });
            return value;
        }

        function send(action, value, successText) {
            post(options.url + '/' + action, value, function (answer) {
                if (show(answer, successText)) {
                    form.hidden = true;
                    refresh();
                }
            });
        }

        table.tBodies[0].onclick = function (e) {
            var line = e.target.closest('tr');
            if (line) {
                load(line.getAttribute('data-id'));
            }
        };
        document.getElementById('new').onclick = function () { load(newId); };
        form.onsubmit = function () {
            send('Save', collect(), 'Saved.');
            return false;
        };
        // Delete actions take the record, or (the user's) its key as id.
        if (remove) {
            remove.onclick = function () {
                var value = collect();
                value.id = record[options.key];
                send('Delete', value, 'Deleted.');
            };
        }
        // Test posts the record as the form stands, and shows the answer whichever it is.
        if (test) {
            test.onclick = function () {
                post(options.url + '/TestConnection', collect(), function (answer) { show(answer, answer.Message); });
            };
        }
        form.hidden = true;
        return { refresh: refresh, collect: collect };
    }

    return { post: post, say: say, show: show, values: values, list: list };
}());
