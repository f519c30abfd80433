// Stand-in for the BlazorBootstrap NuGet package's script (not the real library), written for the RenbeNor project.
// ES module imported by the chart components; draws with Chart.js from window.Chart, which the host page loads.

function chartLib() {
    const Chart = window.Chart;
    if (!Chart) {
        throw new Error("Chart.js is not loaded: window.Chart is undefined. Load chart.umd.js in index.html.");
    }
    return Chart;
}

export function initializeChart(canvas, type, data, options) {
    if (!canvas) return;
    const Chart = chartLib();
    const existing = Chart.getChart(canvas);
    if (existing) existing.destroy();
    new Chart(canvas, { type: type, data: data, options: options || {} });
}

export function updateChart(canvas, data, options) {
    if (!canvas) return;
    const chart = chartLib().getChart(canvas);
    if (!chart) return;
    chart.data = data;
    chart.options = options || {};
    chart.update();
}

export function destroyChart(canvas) {
    if (!canvas || !window.Chart) return;
    const chart = window.Chart.getChart(canvas);
    if (chart) chart.destroy();
}
