<%@ Page Language="C#" Inherits="BraleBex.Core.PageControler.GetTags" %>
