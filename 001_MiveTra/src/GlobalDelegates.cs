/*
 * Declares a sender and EventArgs handler type for data update events.
 */
using System;

namespace MiveTra
{
	public delegate void DataUpdateEventHandler(object sender, EventArgs e);
}
