namespace System.Management { }
