<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlManualStation.ascx.cs" Inherits="ctrl_manual_ctrlManualStation" %>
<div class="manual">
    <h3>Manual: Arbetsplatser</h3>
    <p>En station är en arbetsplats som schemana hör till. Ge den ett namn och koppla den till kostnadsställen (ekonomiska grupper) med datum från och till; de används i ekonomirapporten.</p>
    <p>Stationen kan ha ett eget kollektivavtal; annars gäller företagets huvudavtal.</p>
</div>
