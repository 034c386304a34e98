// Helpers that several pages of the Employee module call.
var _allowEdit = false, _allowDelete = false, _allowNew = false, _allowPrint = false;

// The pages' buttons run their scripts: the form posts back only through __doPostBack.
$(function () {
    $("form").on("submit", function (e) { e.preventDefault(); });
});

// The first commit holds no permission data: every signed-in user may edit, delete, add and print.
function GetPermissions() {
    _allowEdit = _allowDelete = _allowNew = _allowPrint = true;
}

// A staff user (level other than 1) works in their own department only: it is chosen and the list is disabled.
function setDepartmentDropDownStatus(list, value) {
    var l = typeof list == "string" ? $("#" + list) : $(list);
    if (value) l.val(value);
    if (_levelId != 1) l.val(_deptId).prop("disabled", true);
}

// Fills the select with the years of list and selects the year selected there.
function setYearDropDownStatus(list, select) {
    $(select).html($(list).html()).val($(list).val());
}

// A popup's HTML: its body is #divContent.
function AlertPopup(html, title, width, height) {
    return "<div id='divAlertPopup' class='alertPopup' style='width:" + width + ";min-height:" + height + "'>" +
        "<div class='alertPopupHead'><span>" + title + "</span><span class='alertPopupClose' onclick='CloseAlertPopup()'>X</span></div>" +
        "<div id='divContent'>" + html + "</div></div>";
}

function CloseAlertPopup() {
    $("#divAlertPopup").remove();
    $(".popupTable").show();
}

function OnErrorResume() {
    $("img[id^='imgWait']").hide();
}

var popup = {
    Alert: function (text, title, width, height) {
        CloseAlertPopup();
        $("form").first().append(AlertPopup(text, title, width + "px", height + "px"));
    }
};

function OnFailure(res) {
    OnErrorResume();
    popup.Alert(res && res.error ? res.error.Message : "The request failed", "Error", 300, 50);
}

// Dates are entered as dd/MM/yyyy.
$.datepicker.setDefaults({ dateFormat: "dd/mm/yy" });

function selectContent(input) {
    input.select();
}

// Prints the report in #tblReport.
function PrintReport() {
    var w = window.open("", "_blank");
    w.document.write("<html><head><title>Print</title></head><body>" + $("#tblReport").html() + "</body></html>");
    w.document.close();
    w.print();
}

// Ticks or clears the check boxes of a column of the table as the header's box is.
function OnClickHeaderCheckBox(tableId, column, box, x) {
    $("#" + tableId + " tr").not(":first").each(function () {
        $(this).children("td").eq(column).find("input:checkbox").prop("checked", box.checked);
    });
}

// Fits the frame that holds this page, where there is one, to its content.
function ResizeIFrame() {
    if (window.frameElement)
        window.frameElement.style.height = document.body.scrollHeight + "px";
}

function SelectAll(id) {
    document.getElementById(id).select();
}
