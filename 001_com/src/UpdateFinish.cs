/// <summary>Called by ClientUpdate.ClientStart when the update check has ended.</summary>
public delegate void UpdateFinish();
