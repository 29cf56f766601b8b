<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PlayAction.aspx.cs" Inherits="User_PlayAction" %>
