// Copies the client libraries (node_modules, from package.json) and the stand-ins of the plugins that npm does not
// serve (../stubs/ClientScript) to the paths in the web root that the bundling handlers read:
// static/js/js.aspx, static/js/ctrlSchemaType3/SchemaType1.aspx, static/js/slickgrid/jsSlickGrid.aspx, static/css/css.aspx.
// Run by the web project's build after `npm ci`; the copies are not tracked.
var fs = require('fs'), path = require('path');
var modules = path.join(__dirname, 'node_modules'), stubs = path.join(__dirname, '..', 'stubs', 'ClientScript');
var js = path.join(__dirname, 'src', '_', 'static', 'js'), css = path.join(__dirname, 'src', '_', 'static', 'css');

// The npm builds of jquery-ui 1.10 and jquery.tmpl open with a CommonJS require of jQuery: in a browser they use the global one.
function browser(text) {
    return text.split('\n').filter(function (line) { return !/^\s*(var\s+)?jQuery\s*=.*require\(/.test(line) && !/^module\.exports\s*=/.test(line); }).join('\n');
}

var files = [
    // destination (under the web root's static/), sources (concatenated), browser form
    ['js/jquery/jquery-1.7.2.min.js', ['jquery/tmp/jquery.js']],
    ['js/jquery-ui/jquery-ui-1.8.22.min.js', ['jquery-ui/jquery-ui.js'], true],
    ['js/bootstrap/bootstrap.min.js', ['bootstrap/dist/js/bootstrap.min.js']],
    ['js/jquery/jquery.cookie.js', ['jquery.cookie/jquery.cookie.js']],
    ['js/jqueryPlugin/jquery.numeric.pack.js', ['jquery.numeric/jquery.numeric.js']],
    ['js/jqueryPlugin/jquery.deparam.js', ['jquery-deparam/jquery-deparam.js']],
    ['js/jqueryPlugin/jquery.tmpl.min.js', ['jquery.tmpl/index.js'], true],
    ['js/jqueryPlugin/jquery.ui-timepicker-addon.js', ['jquery-ui-timepicker-addon/dist/jquery-ui-timepicker-addon.js']],
    ['js/jqueryPlugin/jquery-ui-sliderAccess.js', ['jquery-ui-timepicker-addon/dist/jquery-ui-sliderAccess.js']],
    ['js/jqueryPlugin/footable.js', ['footable/dist/footable.js']],
    ['js/Intro/intro.js', ['intro.js/intro.js']],
    ['js/jquery/jquery.ui.touch-punch.min.js', ['jquery-ui-touch-punch/jquery.ui.touch-punch.min.js']],
    ['js/slickgrid/jquery.event.drag-2.0.min.js', ['slickgrid/lib/jquery.event.drag-2.2.js']],
    ['js/slickgrid/slick.grid.js', ['slickgrid/slick.core.js', 'slickgrid/slick.grid.js']],
    ['js/slickgrid/slick.columnpicker.js', ['slickgrid/controls/slick.columnpicker.js']],
    ['js/slickgrid/slick.editors.js', ['slickgrid/slick.editors.js']],
    ['js/slickgrid/slick.model.js', ['slickgrid/slick.dataview.js']],
    ['css/jquery-ui/jquery-ui.css', ['jquery-ui/themes/base/jquery-ui.css']]
];
files.forEach(function (f) {
    var text = f[1].map(function (s) { return fs.readFileSync(path.join(modules, s), 'utf8'); }).join('\n');
    var to = path.join(__dirname, 'src', '_', 'static', f[0]);
    fs.mkdirSync(path.dirname(to), { recursive: true });
    // a semicolon at the end: the handlers put the files one after another (bootstrap's build ends without one)
    fs.writeFileSync(to, (f[2] ? browser(text) : text) + (/\.js$/.test(to) ? '\n;\n' : ''));
});
// the theme's images, beside the bundle that css.aspx writes (static/css/css_<version>_.css)
fs.cpSync(path.join(modules, 'jquery-ui/themes/base/images'), path.join(css, 'images'), { recursive: true });
// the plugins that npm does not serve: their stand-ins, stubs/ClientScript/<name> to static/js/jqueryPlugin/<name>
['jquery.parseTemplate.js', 'jquery.colorPicker.js', 'jquery.contextmenu2.js', 'jquery.livequery.js', 'jquery.dd.js', 'jquery.buttonSetVertical.js',
    'jquery.selectToUISlider.js', 'jquery.longclick.js'].forEach(function (name) { fs.copyFileSync(path.join(stubs, name), path.join(js, 'jqueryPlugin', name)); });
