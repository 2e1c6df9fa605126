<%-- Stand-in for the DB web service that 008's client calls: the service of DBWebService.cs. --%>
<%@ WebService Language="C#" Class="RendaDex.Stubs.DBService.DBWebService" %>
