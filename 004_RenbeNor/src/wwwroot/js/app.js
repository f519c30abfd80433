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

// /generate-pdf: a one-page PDF drawn with pdf-lib (window.PDFLib), downloaded as document.pdf.
window.generatePdf = async function () {
    const { PDFDocument, StandardFonts, rgb } = window.PDFLib;
    const doc = await PDFDocument.create();
    const page = doc.addPage([600, 400]);
    const { height } = page.getSize();
    const font = await doc.embedFont(StandardFonts.Helvetica);
    const fontSize = 30;
    page.drawText('Hello, world!', { x: 50, y: height / 2 + fontSize / 2, size: fontSize, font, color: rgb(0, 0.53, 0.71) });
    const blob = new Blob([await doc.save()], { type: 'application/pdf' });
    const link = document.createElement('a');
    link.href = URL.createObjectURL(blob);
    link.download = 'document.pdf';
    link.click();
};

// To-do page (TeamsToDos), after each render: the card's loader gives way once the boxes are drawn.
window.loadTODOContent = function () {
    document.querySelectorAll('.todo_layout').forEach(layout => {
        const loader = layout.parentElement.querySelector('.loader');
        if (loader) loader.style.display = 'none';
    });
};

// To-do page, after the list is reloaded: each to-do box grows to its text.
window.refreshTODOLayout = function () {
    document.querySelectorAll('.todo_layout textarea').forEach(box => {
        box.style.height = 'auto';
        box.style.height = Math.max(box.scrollHeight, 100) + 'px';
    });
};
