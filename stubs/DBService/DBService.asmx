<%-- Stand-in for the DB web service that DBServiceClient calls: the service of DBWebService.cs. --%>
<%@ WebService Language="C#" Class="RendaDex.Stubs.DBService.DBWebService" %>
