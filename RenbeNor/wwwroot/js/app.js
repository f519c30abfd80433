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
// --- Shared components (Components/CKEditor, DatePicker, Charts) ---

// CKEditor 5 (classic build from npm) over a CKEditorBlazor textarea; edits go back through
// EditorDataChanged. Editors are kept by element id until destroyed.
window.CKEditorInterop = (() => {
    const editors = {};
    return {
        init(id, uploadUrl, dotNetRef, disabled) {
            const el = document.getElementById(id);
            if (!el || editors[id]) return;
            const config = { licenseKey: 'GPL' };
            if (uploadUrl) config.ckfinder = { uploadUrl: uploadUrl };
            editors[id] = ClassicEditor.create(el, config).then(editor => {
                editor.model.document.on('change:data', () => dotNetRef.invokeMethodAsync('EditorDataChanged', editor.getData()));
                if (disabled) editor.enableReadOnlyMode(id);
                return editor;
            });
        },
        setData(id, data) {
            editors[id]?.then(editor => editor.setData(data ?? ''));
        },
        updateDisabledState(id, disabled) {
            editors[id]?.then(editor => disabled ? editor.enableReadOnlyMode(id) : editor.disableReadOnlyMode(id));
        },
        destroy(id) {
            const pending = editors[id];
            delete editors[id];
            pending?.then(editor => editor.destroy());
        }
    };
})();

// CKEditor 5 over the CKeditor component's textarea; edits go back through UpdateValue.
window.initializeCKEditor = function (id, dotNetRef) {
    const el = document.getElementById(id);
    if (!el) return;
    return ClassicEditor.create(el, { licenseKey: 'GPL' })
        .then(editor => editor.model.document.on('change:data', () => dotNetRef.invokeMethodAsync('UpdateValue', editor.getData())));
};

// jQuery UI datepicker of JQueryDatePicker: a picked date is written as mm/dd/yy and reported
// through a bubbling input event, which the component's oninput reads.
window.loaddatepicker = function (id) {
    $('#' + id).datepicker({
        dateFormat: 'mm/dd/yy',
        changeMonth: true,
        changeYear: true,
        onSelect: () => document.getElementById(id).dispatchEvent(new Event('input', { bubbles: true }))
    });
};
window.removeDatepicker = id => $('#' + id).datepicker('destroy');

// The status form's date field (#statusDate, a native date input): open or close its calendar.
window.showDatePicker = function () {
    const el = document.getElementById('statusDate');
    if (!el) return;
    try { el.showPicker(); } catch { el.focus(); }
};
window.hideDatePicker = () => document.getElementById('statusDate')?.blur();

// MonthYearPicker: whether focus is inside its popup.
window.isElementFocusedInside = popup => !!popup && popup.contains(document.activeElement);

// PerformaceChartComponent: day chart and month chart on Chart.js.
  window.EmployeeperformanceChart = (employeeStatusModel) => {
    var ctx = document.getElementById('performanceGraph').getContext('2d');
    let offlineHours = [];
    let onlineHours = [];

    for (let i = 0; i < employeeStatusModel.daysInMonth; i++) {
        const dateNumber = i + 1;
        const dataPoint = employeeStatusModel?.dataPonts?.find(item => item.date == dateNumber);
        offlineHours[i] = dataPoint == undefined ? 0 : dataPoint.offlineHours;
        onlineHours[i] = dataPoint == undefined ? 0 : dataPoint.expectedHours;
    }

    // Check if there's an existing chart instance and destroy it
    if (window.myChart instanceof Chart) {
        window.myChart.destroy(); // Destroy the existing chart if it exists
    }

    // Custom plugin to add shadow to the purple line
    const shadowPlugin = {
        id: 'shadowPlugin',
        beforeDatasetsDraw(chart) {
            const ctx = chart.ctx;
            ctx.save();
            chart.data.datasets.forEach((dataset, index) => {
                if (dataset.borderColor === '#6A5ACD') {
                    ctx.shadowColor = 'rgba(106, 90, 205, 0.5)'; // Shadow color (semi-transparent purple)
                    ctx.shadowBlur = 10; // Blur level
                    ctx.shadowOffsetX = 0; // Horizontal offset
                    ctx.shadowOffsetY = 4; // Vertical offset
                    ctx.lineWidth = dataset.borderWidth;
                    ctx.strokeStyle = dataset.borderColor;

                    const meta = chart.getDatasetMeta(index);
                    const line = meta.dataset;
                    line.draw(ctx);
                    ctx.shadowColor = 'rgba(0, 0, 0, 0)'; // Remove shadow after drawing
                }
            });
            ctx.restore();
        }
    };

    // Define your new chart instance
    window.myChart = new Chart(ctx, {
        type: 'line',
        data: {
            labels: employeeStatusModel?.dataPonts.map(p => p.date.toString()), // Convert dates to string for x-axis labels
            datasets: [{
                label: 'Offline Hours', // Added label for the offline hours dataset
                data: offlineHours,
                borderColor: '#ADD8E6', // Light blue color for dotted line
                borderWidth: 3, // Increase line width
                borderDash: [6, 6], // Make this line dotted
                backgroundColor: 'rgba(173, 216, 230, 0.2)', // Light blue fill
                pointRadius: 1 // Remove points from the line
            }, {
                label: 'Expected Hours', // Added label for the online hours dataset
                data: onlineHours,
                borderColor: '#6A5ACD', // SlateBlue color
                borderWidth: 2, // Increase line width
                backgroundColor: 'rgba(106, 90, 205, 0.2)', // Light SlateBlue fill
                pointRadius: 1 // Remove points from the line
            }]
        },
        options: {
            scales: {
                x: {
                    ticks: {
                        autoSkip: false,
                        maxRotation: 0,
                        minRotation: 0,
                        font: {
                            size: 12 // Adjust font size for x-axis labels
                        }
                    },
                    grid: {
                        color: 'rgba(0, 0, 0, 0.02)', // Make the grid lines slightly darker
                        borderColor: 'rgba(0, 0, 0, 0.02)' // Make the axis lines slightly darker
                    }
                },
                y: {
                    beginAtZero: true,
                    suggestedMin: 0,
                    suggestedMax: 250,
                    ticks: {
                        stepSize: 50, // Change step size to 50
                        font: {
                            size: 12 // Adjust font size for y-axis labels
                        }
                    },
                    grid: {
                        color: 'rgba(0, 0, 0, 0.02)', // Make the grid lines slightly darker
                        borderColor: 'rgba(0, 0, 0, 0.02)' // Make the axis lines slightly darker
                    }
                }
            },
            plugins: {
                tooltip: {
                    titleFont: {
                        size: 14 // Adjust font size for tooltip title
                    },
                    bodyFont: {
                        size: 12 // Adjust font size for tooltip body
                    }
                },
                legend: {
                     position: 'right',
                    display: true // Show the legend with dataset labels
                }
            },
            elements: {
                line: {
                    tension: 0 // Add curve to the lines
                }
            }
        },
        //plugins: [shadowPlugin] // Add the custom plugin
    });
};
       window.ShowChartByMonth = (monthsProductivity) => {

        // Name of months
        const fullMonthNames = ["Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"];

        // Function to get the first three characters of the month name
        function getShortMonthName(monthIndex) {
            return fullMonthNames[monthIndex].substring(0, 3);
        }

        // Prepare the chart data
        const labels = [];
        const billingHours = [];

        monthsProductivity.forEach(item => {
            const monthName = getShortMonthName(item.month - 1); // Convert month index to month name
            labels.push(monthName);
            billingHours.push(item.totalBillingHours);
        });

        // Create the Chart.js chart
        var ctx = document.getElementById('performanceGraph').getContext('2d');

        // Check if there's an existing chart instance and destroy it
        if (window.myChart instanceof Chart) {
            window.myChart.destroy(); // Destroy the existing chart if it exists
        }

        // Custom plugin to add shadow to the purple line
        const shadowPlugin = {
            id: 'shadowPlugin',
            beforeDatasetsDraw(chart) {
                const ctx = chart.ctx;
                ctx.save();
                chart.data.datasets.forEach((dataset, index) => {
                    if (dataset.borderColor === '#6A5ACD') {
                        ctx.shadowColor = 'rgba(106, 90, 205, 0.5)'; // Shadow color (semi-transparent purple)
                        ctx.shadowBlur = 10; // Blur level
                        ctx.shadowOffsetX = 0; // Horizontal offset
                        ctx.shadowOffsetY = 4; // Vertical offset
                        ctx.lineWidth = dataset.borderWidth;
                        ctx.strokeStyle = dataset.borderColor;

                        const meta = chart.getDatasetMeta(index);
                        const line = meta.dataset;
                        line.draw(ctx);
                        ctx.shadowColor = 'rgba(0, 0, 0, 0)'; // Remove shadow after drawing
                    }
                });
                ctx.restore();
            }
        };

        // Define your new chart instance with only one dataset for billing hours
        window.myChart = new Chart(ctx, {
            type: 'line',
            data: {
                labels: labels, // Use month names for x-axis labels
                datasets: [{
                    label: 'Billing Hours', // Added label for the billing hours dataset
                    data: billingHours,
                    borderColor: '#6A5ACD', // SlateBlue color
                    borderWidth: 3, // Increase line width
                    backgroundColor: 'rgba(106, 90, 205, 0.2)', // Light SlateBlue fill
                    pointRadius: 2 // Points on the line
                }]
            },
            options: {
                scales: {
                    x: {
                        ticks: {
                            autoSkip: false,
                            maxRotation: 0,
                            minRotation: 0,
                            font: {
                                size: 12 // Adjust font size for x-axis labels
                            }
                        },
                        grid: {
                            color: 'rgba(0, 0, 0, 0.02)', // Make the grid lines slightly darker
                            borderColor: 'rgba(0, 0, 0, 0.02)' // Make the axis lines slightly darker
                        }
                    },
                    y: {
                        beginAtZero: true,
                        suggestedMin: 0,
                        suggestedMax: 35,
                        ticks: {
                            stepSize: 5, // Change step size to 50
                            font: {
                                size: 12 // Adjust font size for y-axis labels
                            }
                        },
                        grid: {
                            color: 'rgba(0, 0, 0, 0.02)', // Make the grid lines slightly darker
                            borderColor: 'rgba(0, 0, 0, 0.02)' // Make the axis lines slightly darker
                        }
                    }
                },
                plugins: {
                    tooltip: {
                        titleFont: {
                            size: 14 // Adjust font size for tooltip title
                        },
                        bodyFont: {
                            size: 12 // Adjust font size for tooltip body
                        }
                    },
                    legend: {
                         position: 'right',
                        display: true // Show the legend with dataset labels
                    }
                },
                elements: {
                    line: {
                        tension: 0 // Disable curve in the lines
                    }
                }
            },
            // plugins: [shadowPlugin] // Add the custom plugin if needed
        });
    };

// ClientReportChartComponent: billing hours per client on Highcharts.
    window.initializeHighChartReport = (labels, data) => {
        Highcharts.chart('highchart-container', {
            chart: {
                type: 'bar',
                scrollablePlotArea: {
                    minWidth: 700,  // Minimum width before X-axis scrolling starts
                    minHeight: 400, // Minimum height before Y-axis scrolling starts
                    scrollPositionX: 1, // Start scroll from the end of X-axis
                    scrollPositionY: 1  // Start scroll from the top of Y-axis
                },
                panning: true,
                panKey: 'shift', // Hold shift to pan
                zoomType: 'xy'  // Enable zoom on both X and Y axes
            },
            title: {
                text: 'Productivity Hours'
            },
            xAxis: {
                categories: labels,
                title: {
                    text: 'Clients'
                },
                scrollbar: {
                    enabled: true  // Enable X-axis scrollbar
                },
                min: 0, // Start at the beginning of the X-axis
                max: 5  // Show only 5 items at a time (adjust as needed)
            },
            yAxis: {
                title: {
                    text: 'Billing Hours'
                },
                max: Math.max(...data) + 100, // Set max Y value with buffer
                scrollbar: {
                    enabled: true  // Enable Y-axis scrollbar
                }
            },
            series: [{
                name: 'Billing Hours',
                data: data,
                color: 'rgba(153, 102, 255, 0.8)',
            }],
            plotOptions: {
                series: {
                    cursor: 'pointer',
                    dataLabels: {
                        enabled: true,
                        format: '{y} hrs'
                    }
                }
            },
            credits: {
                enabled: false // Disable credits
            },
            tooltip: {
                valueSuffix: ' hrs'
            },
            exporting: {
                enabled: true  // Enable export options (PNG, CSV, etc.)
            }
        });
    };

// ----- Dashboards: the team cards (ManagerDashboard, HRDashboard) -----
// The cards of .employee_card_layout come absolutely placed at 0,0; refreshLayout stacks them in
// columns (each card under the shortest column) and sets the container's height. loadContent
// lays them out again whenever the window is resized.
window.refreshLayout = function () {
    document.querySelectorAll('.employee_card_layout').forEach(layout => {
        const cards = Array.from(layout.querySelectorAll(':scope > .employee_team_content'));
        const gap = 16, width = 300;
        const columns = Math.max(1, Math.floor((layout.clientWidth + gap) / (width + gap)));
        const heights = new Array(columns).fill(0);
        cards.forEach(card => {
            card.style.width = width + 'px';
            const column = heights.indexOf(Math.min(...heights));
            card.style.left = column * (width + gap) + 'px';
            card.style.top = heights[column] + 'px';
            heights[column] += card.offsetHeight + gap;
        });
        layout.style.width = '100%';
        layout.style.height = Math.max(0, ...heights) + 'px';
    });
};
window.loadContent = function () {
    if (!window.layoutOnResize) {
        window.layoutOnResize = true;
        window.addEventListener('resize', () => window.refreshLayout());
    }
};

// ----- Dashboards: charts drawn with Highcharts -----
// SuperAdminPieChart: a department's employees by experience range; ranges is the JSON of
// [{ Range, Count }].
window.initializeHighchartsAdmin = function (id, totalEmployees, ranges) {
    const data = JSON.parse(ranges || '[]').map(r => ({ name: r.Range, y: r.Count }));
    Highcharts.chart(id, {
        chart: { type: 'pie' },
        credits: { enabled: false },
        title: { text: 'Total Employees: ' + totalEmployees },
        tooltip: { pointFormat: '{series.name}: <b>{point.y}</b>' },
        plotOptions: { pie: { dataLabels: { enabled: true, format: '{point.name}: {point.y}' } } },
        series: [{ name: 'Employees', data }]
    });
};

// ----- The status forms (Components/AddStatus: AddStatusComponent, Modalbody) -----
// loadTriggers keeps each form's .NET reference under its name, so the hh:mm boxes can report a
// changed time: Modalbody's boxes (ids ending in "update") to OnTimeChangeUpdate, the add panel's
// to OnTimeChange.
window.statusForms = window.statusForms || {};
window.loadTriggers = function (name, dotNetRef) {
    window.statusForms[name] = dotNetRef;
};
// Right-aligns the hh:mm boxes of the form.
window.loadTriggersAlignRight = function (name, dotNetRef) {
    window.statusForms[name] = dotNetRef;
    document.querySelectorAll('input[name=time], input[name=offlineTime]').forEach(i => i.style.textAlign = 'right');
};
// While typing: digits only, with the colon after the hours ("0230" -> "02:30"); marks the box changed.
window.formatTimeOnInput = function (inputId) {
    const input = document.getElementById(inputId);
    if (!input) return;
    input.dataset.changed = '1';
    const digits = input.value.replace(/\D/g, '').slice(0, 4);
    input.value = digits.length > 2 ? digits.slice(0, 2) + ':' + digits.slice(2) : digits;
};
// On leaving a changed box: "hh:mm" (a bare "2" is 02:00, minutes at most 59, at most 24:00), handed
// to the form's .NET side; a cleared box is handed over empty, a box passed through is not reported.
window.formatTimeOnBlur = function (inputId) {
    const input = document.getElementById(inputId);
    if (!input || !input.dataset.changed) return;
    delete input.dataset.changed;
    let text = input.value.trim();
    if (text) {
        const [h, m] = text.includes(':') ? text.split(':') : text.length > 2 ? [text.slice(0, -2), text.slice(-2)] : [text, '0'];
        let hours = Math.min(24, parseInt(h, 10) || 0), minutes = Math.min(59, parseInt(m, 10) || 0);
        if (hours === 24) minutes = 0;
        text = String(hours).padStart(2, '0') + ':' + String(minutes).padStart(2, '0');
        input.value = text;
    }
    const update = inputId.endsWith('update');
    const form = window.statusForms[update ? 'MyStatusUpSertModal' : 'AddStatusComponent'];
    if (form) form.invokeMethodAsync(update ? 'OnTimeChangeUpdate' : 'OnTimeChange', inputId, text);
};
// Keeps only digits and the colon in the box after a key.
window.handleBackspace = function (e, inputId) {
    const input = document.getElementById(inputId);
    if (input) input.value = input.value.replace(/[^\d:]/g, '');
};
// Submits the status forms through their hidden submit buttons (so EditForm validates).
window.triggerClick = () => document.getElementById('UpdateStatusFormsubmittedupsert')?.click();
window.triggerAddStatusClick = () => document.getElementById('AddStatusFormsubmitted')?.click();
// The add panel clears its hour boxes when its off-canvas closes.
window.attachOffcanvasCloseListener = function (element, dotNetRef) {
    element?.addEventListener('hidden.bs.offcanvas', () => dotNetRef.invokeMethodAsync('ResetValidationState'));
};
// Reports: opens the tab whose pane has the given id (the admin reports' ?activeTab= link).
window.setActiveTab = function (paneId) {
    const link = document.querySelector('[data-bs-target="#' + paneId + '"]');
    if (link) bootstrap.Tab.getOrCreateInstance(link).show();
};

// Performance report: a pie chart (Chart.js) of [{ label, value, color }] on the canvas with the
// given id; null draws it empty. Redrawing replaces the chart already on that canvas.
window.createPieChart = function (canvasId, items) {
    const canvas = document.getElementById(canvasId);
    if (!canvas) return;
    const old = Chart.getChart(canvas);
    if (old) old.destroy();
    const data = items || [];
    new Chart(canvas, {
        type: 'pie',
        data: {
            labels: data.map(i => i.label),
            datasets: [{ data: data.map(i => i.value), backgroundColor: data.map(i => i.color) }]
        },
        options: {
            responsive: true,
            plugins: { tooltip: { callbacks: { label: c => c.label + ': ' + c.parsed + '%' } } }
        }
    });
};

// ----- Invoices page (Pages/Common/Invoice) -----

// The create form's date boxes open the browser's picker on any click (the page passes its
// .NET reference, which the native inputs do not need).
window.CreateInvoiceDateIssuedDatePicker = () => window.openDatePickersOnClick('#CreateInvoiceModal');
window.CreateInvoiceDueDateDatePicker = () => window.openDatePickersOnClick('#CreateInvoiceModal');
window.openDatePickersOnClick = function (scope) {
    document.querySelectorAll(scope + ' input[type=date]:not([readonly])').forEach(input =>
        input.onclick = () => input.showPicker && input.showPicker());
};
window.HideCreateInvoiceModal = id => window.hideModalById(id);
window.HideInvoiceViewModal = id => window.hideModalById(id);
window.showInvoiceModal = selector => {
    const el = document.querySelector(selector);
    if (el) bootstrap.Modal.getOrCreateInstance(el).show();
};

// Saves one element of the page as an A4 PDF named after the client: html2canvas draws it, jsPDF
// pages it. Controls marked hidePrint are left out of the picture.
window.captureElementScreenshot = async function (elementId, fileName) {
    const el = document.getElementById(elementId);
    if (!el) return;
    const canvas = await html2canvas(el, { scale: 1.5, ignoreElements: e => e.classList && e.classList.contains('hidePrint') });
    const pdf = new jspdf.jsPDF('p', 'mm', 'a4');
    const width = pdf.internal.pageSize.getWidth(), pageHeight = pdf.internal.pageSize.getHeight();
    const height = canvas.height * width / canvas.width;
    const image = canvas.toDataURL('image/jpeg', 0.9);
    for (let top = 0; top < height; top += pageHeight) {
        if (top > 0) pdf.addPage();
        pdf.addImage(image, 'JPEG', 0, -top, width, height);
    }
    pdf.save((fileName || 'Invoice') + '.pdf');
};

// ----- Lead comments page: keeps the highlighted mention in view -----
window.scrollToHighlightedItem = function (index) {
    const item = document.querySelector('#suggestedUsersContainer [data-index="' + index + '"]');
    if (item) item.scrollIntoView({ block: 'nearest' });
};

// My profile: the page hands over its .NET reference, opens the hidden file input behind the camera
// icon, and checks an uploaded photo for a human face before it is sent (face-api's tiny face
// detector; its model files are copied into lib/face-api/model).
window.dotNetReference = ref => { window.profileDotNetRef = ref; };
window.triggerFileInput = () => document.getElementById('fileInput')?.click();
window.detectHumanFace = async function (dataUrl) {
    if (!faceapi.nets.tinyFaceDetector.isLoaded) {
        await faceapi.nets.tinyFaceDetector.loadFromUri('lib/face-api/model');
    }
    const image = new Image();
    image.src = dataUrl;
    await image.decode();
    const faces = await faceapi.detectAllFaces(image, new faceapi.TinyFaceDetectorOptions());
    return faces.length > 0;
};

// ----- Dashboards: charts drawn with Highcharts -----
// Gaugeseries: the six-month productivity gauge (0-100) in #gaugeChartContainer.
window.createChart = function () {
    const band = (from, to, color) => ({ from, to, color, thickness: 70, borderColor: 'white', borderWidth: 2 });
    const labels = { 10: 'VERY POOR', 30: 'POOR', 50: 'FAIR', 70: 'GOOD', 90: 'EXCELLENT' };
    window.gaugeChart = Highcharts.chart('gaugeChartContainer', {
        chart: { type: 'gauge', plotBackgroundColor: null, plotBorderWidth: 0, plotShadow: false, height: '84%' },
        credits: { enabled: false },
        title: { text: '' },
        pane: { startAngle: -90, endAngle: 90, background: null, center: ['50%', '75%'], size: '100%' },
        tooltip: { formatter: function () { return '<b>Productivity</b><br/>Percentage: ' + Highcharts.numberFormat(this.y, 2) + '%'; } },
        yAxis: {
            min: 0, max: 100, tickWidth: 0, tickInterval: 10, minorTickInterval: null, lineWidth: 0,
            labels: { distance: 15, style: { color: 'black', fontSize: '10px', fontWeight: 'bold' }, formatter: function () { return labels[this.value] || ''; } },
            plotBands: [band(0, 20, 'red'), band(20, 40, 'orange'), band(40, 60, 'yellow'), band(60, 80, 'lime'), band(80, 100, 'green')]
        },
        series: [{
            name: 'Productivity', data: [0],
            dataLabels: { format: 'Project Productivity: {y:.2f}%', borderWidth: 0, y: 20, style: { fontSize: '16px', fontWeight: 'bold', color: 'black' } },
            dial: { radius: '50%', backgroundColor: 'black', baseWidth: 10, baseLength: '0%', rearLength: '0%' },
            pivot: { backgroundColor: 'black', radius: 5 }
        }]
    });
};

window.updateChart = function (value) {
    if (window.gaugeChart && window.gaugeChart.series) {
        window.gaugeChart.series[0].setData([Math.min(100, value || 0)], true);
    }
};
