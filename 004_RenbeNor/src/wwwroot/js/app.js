// The functions the app's components call through IJSRuntime.

// Shows or hides a side-menu submenu: 's' is the settings menu, anything else the QA menu.
window.toggleDropdown = function (dropdownType) {
    const menu = document.getElementById(dropdownType === 's' ? 'settingsMenu' : 'qaDropdown');
    if (menu) {
        menu.style.display = menu.style.display === 'block' ? 'none' : 'block';
    }
};

// Bootstrap modals and off-canvas panels (JSInterop in RenbeNor.Application).
window.closeModal = el => el && bootstrap.Modal.getOrCreateInstance(el).hide();
window.closeOffCanvas = el => el && bootstrap.Offcanvas.getOrCreateInstance(el).hide();
window.showModalById = id => { const el = document.getElementById(id); if (el) bootstrap.Modal.getOrCreateInstance(el).show(); };
window.hideModalById = id => { const el = document.getElementById(id); if (el) bootstrap.Modal.getOrCreateInstance(el).hide(); };

// Downloads a base64 file (an Excel export, a PDF) under the given name.
window.saveAsFile = function (fileName, base64) {
    const link = document.createElement('a');
    link.download = fileName;
    link.href = 'data:application/octet-stream;base64,' + base64;
    document.body.appendChild(link);
    link.click();
    link.remove();
};

// Prints one element of the page in a window of its own.
window.printDocument = function (elementId) {
    const el = document.getElementById(elementId);
    if (!el) return;
    const w = window.open('', '_blank');
    w.document.write('<html><head><link rel="stylesheet" href="' + document.baseURI + 'lib/bootstrap/bootstrap.min.css"></head><body>' + el.outerHTML + '</body></html>');
    w.document.close();
    w.focus();
    w.print();
};

// Re-applies the grid / list toggle of card lists after they are rebuilt.
window.gridOrListView = function () {
    document.querySelectorAll('[data-view-toggle]').forEach(btn => btn.onclick = () => {
        const target = document.querySelector(btn.dataset.viewToggle);
        if (target) target.classList.toggle('list-view');
    });
};

// --- Projects and project details (Pages/Common/Project, Components/HighchartsGraphs) ---

// A row's status select (id "projectStatus_{id}") reports its changes to the page's
// [JSInvokable] OnProjectStatusChange(value, projectId); attached once per element.
window.attachOnChangeEventListener = function (elementId, dotNetRef) {
    const el = document.getElementById(elementId);
    if (!el || el.dataset.statusListener) return;
    el.dataset.statusListener = '1';
    const projectId = parseInt(elementId.substring(elementId.lastIndexOf('_') + 1), 10);
    el.addEventListener('change', e => dotNetRef.invokeMethodAsync('OnProjectStatusChange', e.target.value, projectId));
};

// Clears a file input, so the name of a file already sent no longer shows.
window.resetFileInput = function (id) {
    const el = document.getElementById(id);
    if (el) el.value = '';
};

// Downloads a base64 document under its name.
window.DownloadFile = (fileName, base64) => window.saveAsFile(fileName, base64);

// Opens a bootstrap modal by its id (the add-project form pre-filled from a lead).
window.openUpsertStatusModal = id => window.showModalById(id);

// Keypress filter of name inputs: letters, digits, spaces and . , & ( ) ' - _ # / only.
window.validateInput = function (event) {
    return event.key.length !== 1 || /^[A-Za-z0-9 .,&()'\-_#/]$/.test(event.key);
};

// ProjectDetailChart: billed hours per day ([year, month - 1, day], hours) as Highcharts columns.
window.initializeChartForProjectDetails = function (jsonData) {
    const points = JSON.parse(jsonData).map(p => [Date.UTC(p.x[0], p.x[1], p.x[2]), p.y]);
    const message = document.getElementById('noRecordsMessage');
    if (message) message.style.display = 'none';
    Highcharts.chart('container', {
        chart: { type: 'column' },
        title: { text: 'Billed hours per day' },
        credits: { enabled: false },
        xAxis: { type: 'datetime' },
        yAxis: { title: { text: 'Hours' }, min: 0 },
        legend: { enabled: false },
        series: [{ name: 'Billed hours', data: points }]
    });
};

// ProjectDetailChart without data: shows its "No records found." line.
window.displayNoRecordsMessage = function () {
    const message = document.getElementById('noRecordsMessage');
    if (message) message.style.display = 'block';
};
