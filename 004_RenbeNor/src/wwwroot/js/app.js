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

// Phone boxes (onkeydown="allowOnlyDigits(event)"): digits, a leading +, and the editing keys; a
// refused key is named in the #phoneError span beside the box.
window.allowOnlyDigits = function (event) {
    const error = document.getElementById('phoneError');
    const key = event.key;
    const allowed = key.length !== 1 || event.ctrlKey || event.metaKey || /[0-9]/.test(key)
        || (key === '+' && event.target.selectionStart === 0 && !event.target.value.includes('+'));
    if (!allowed) event.preventDefault();
    if (error) error.textContent = allowed ? '' : 'Only digits are allowed.';
};

// The Clients page's view buttons: #listBtn shows the cards (#listContent), #GridBtn the table (#GridContent).
document.addEventListener('click', event => {
    const button = event.target.closest && event.target.closest('#GridBtn, #listBtn');
    const layout = button && document.querySelector('.clients_layout');
    if (layout) layout.classList.toggle('list-view', button.id === 'listBtn');
});
