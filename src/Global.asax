<%@ Application Inherits="FirstTry.MvcApplication" Language="C#" %>
