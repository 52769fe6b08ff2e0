namespace Windows.Foundation { }
