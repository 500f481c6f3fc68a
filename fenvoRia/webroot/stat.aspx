<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.stat" ContentType="text/javascript; charset=utf-8" EnableViewState="false" %>
function readCookie(name) {
    var match = document.cookie.match(new RegExp("(?:^|; )" + name + "=([^;]*)"));
    return match ? unescape(match[1]) : "";
}
function writeCookie(name, value, hours) {
    var expires = new Date();
    expires.setTime(expires.getTime() + hours * 3600000);
    document.cookie = name + "=" + escape(value) + "; expires=" + expires.toGMTString() + "; path=/";
}
function addCookie(name, value, hours) {
    if (hours > 0) { writeCookie(name, value, hours); return; }
    document.cookie = name + "=" + escape(value) + "; path=/";
}
