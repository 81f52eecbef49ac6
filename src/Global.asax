<%@ Application Inherits="LoginContext.WebApiApplication" %>
