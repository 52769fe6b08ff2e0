namespace System.Device.Location { }
