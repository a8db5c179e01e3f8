/*
 * Plain record of one logged action, with a nullable user and an optional object reference.
 */
using TorvoVel.Enums;
using System;

namespace TorvoVel.Spies.Implementation
{
	public class Spy : ISpy
	{
		public int Id { get; set; }

		public DateTime CreateDate { get; set; }

		public int? UserId { get; set; }

		public int ActionTypeId { get; set; }

		/// <summary>
		/// Both accessors only cast, so an id with no matching enum member still round-trips
		/// unchanged.
		/// </summary>
		public SpyActionTypes ActionType
		{
			get { return (SpyActionTypes)ActionTypeId; }
			set { ActionTypeId = (int)value; }
		}

		public int? ObjectId { get; set; }

		public int? ObjectTypeId { get; set; }

		public string Message { get; set; }

		public string ObjectJson { get; set; }

		public string Login { get; set; }
	}
}
