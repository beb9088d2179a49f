namespace jabber.protocol.x {
	/// <summary>
	/// XData object types.
	/// </summary>
	public enum XDataType {
		form,
		submit,
		result,
		cancel
	}

	/// <summary>
	/// Field type.
	/// </summary>
	public enum FieldType {
		text_single,
		text_private,
		text_multi,
		list_multi,
		list_single,
		boolean,
		Fixed,
		hidden,
		jid_single,
		jid_multi,
	}
}
