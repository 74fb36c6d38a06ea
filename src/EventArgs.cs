/*
 * Small EventArgs subclasses, each carrying one public int, bool or string value that its
 * constructor sets.
 */
using System;

public class NumberEventArgs : System.EventArgs
{//数字参数
	public int count;
	
	public NumberEventArgs(int _count){//构造函数
		count = _count;
	}
}

public class BoolEventArgs : System.EventArgs
{//布尔参数
	public bool boolValue;
	
	public BoolEventArgs(bool _value){//构造函数
		boolValue = _value;
	}
}
public class StringEventArgs : System.EventArgs{
	public string	str;
	public StringEventArgs(string _str)
	{
		str = _str;
	}
}
