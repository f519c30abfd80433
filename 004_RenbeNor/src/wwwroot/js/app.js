// The functions the app's components call through IJSRuntime.

// Shows or hides a side-menu submenu: 's' is the settings menu, anything else the QA menu.
window.toggleDropdown = function (dropdownType) {
    const menu = document.getElementById(dropdownType === 's' ? 'settingsMenu' : 'qaDropdown');
    if (menu) {
        menu.style.display = menu.style.display === 'block' ? 'none' : 'block';
    }
};
