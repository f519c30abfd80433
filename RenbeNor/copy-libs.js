// Copies the built files of the npm packages the app loads into wwwroot/lib.
const fs = require('fs');
const path = require('path');
const libs = {
  'bootstrap/dist/css/bootstrap.min.css': 'bootstrap/bootstrap.min.css',
  'bootstrap/dist/js/bootstrap.bundle.min.js': 'bootstrap/bootstrap.bundle.min.js',
  'chart.js/dist/chart.umd.js': 'chart.js/chart.umd.js',
  '@ckeditor/ckeditor5-build-classic/build/ckeditor.js': 'ckeditor5/ckeditor.js',
  'jquery/dist/jquery.min.js': 'jquery/jquery.min.js',
  'jquery-ui/dist/jquery-ui.min.js': 'jquery-ui/jquery-ui.min.js',
  'jquery-ui/dist/themes/base/jquery-ui.min.css': 'jquery-ui/jquery-ui.min.css',
  'jquery-ui/dist/themes/base/images': 'jquery-ui/images',
  'highcharts/highcharts.js': 'highcharts/highcharts.js',
  'html2canvas/dist/html2canvas.min.js': 'html2canvas/html2canvas.min.js',
  'jspdf/dist/jspdf.umd.min.js': 'jspdf/jspdf.umd.min.js',
  '@vladmandic/face-api/dist/face-api.js': 'face-api/face-api.js',
  '@vladmandic/face-api/model/tiny_face_detector_model-weights_manifest.json': 'face-api/model/tiny_face_detector_model-weights_manifest.json',
  '@vladmandic/face-api/model/tiny_face_detector_model.bin': 'face-api/model/tiny_face_detector_model.bin',
  'highcharts/highcharts-more.js': 'highcharts/highcharts-more.js',
  'remixicon/fonts/remixicon.css': 'remixicon/remixicon.css',
  'remixicon/fonts/remixicon.woff2': 'remixicon/remixicon.woff2',
  'remixicon/fonts/remixicon.woff': 'remixicon/remixicon.woff',
  'remixicon/fonts/remixicon.ttf': 'remixicon/remixicon.ttf',
  'pdf-lib/dist/pdf-lib.min.js': 'pdf-lib/pdf-lib.min.js',
};
for (const [from, to] of Object.entries(libs)) {
  const target = path.join(__dirname, 'wwwroot', 'lib', to);
  fs.mkdirSync(path.dirname(target), { recursive: true });
  fs.cpSync(path.join(__dirname, 'node_modules', from), target, { recursive: true });
}
