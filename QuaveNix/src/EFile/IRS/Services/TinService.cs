/*
 * Calls a remote TIN matching service, either for one taxpayer id and name at a time or in bulk.
 * Bulk results are fetched later by the Guid sent with the request, and each result item carries
 * the id of its request item. The request and result types serialize with Newtonsoft property
 * names and omit null values. No method throws: each failure is turned into a fallback object. A
 * single match returns an empty result, a bulk submit returns status 500 with the exception text,
 * and a bulk fetch returns an empty item list.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace QuaveNix.EFile.IRS.Services
{
	public class TinService
	{
		/// <summary>
		/// Base for replies, so a result can also carry the status, message and error list from the
		/// same body.
		/// </summary>
		public class ErrorResponse
		{
			[JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
			public int? Status { get; set; }

			[JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
			public string Message { get; set; }

			[JsonProperty("errors", NullValueHandling = NullValueHandling.Ignore)]
			public List<Error> Errors { get; set; }

			public class Error
			{
				[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
				public string ErrorCode { get; set; }

				[JsonProperty("errorMessage", NullValueHandling = NullValueHandling.Ignore)]
				public string ErrorMessage { get; set; }
			}
		}

		public class TinMatchRequest
		{
			[JsonProperty("tin", NullValueHandling = NullValueHandling.Ignore)]
			public string Tin { get; set; }

			[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
			public string Name { get; set; }

			[JsonProperty("tinType", NullValueHandling = NullValueHandling.Ignore)]
			public string TinType { get; set; }
		}

		public class TinMatchResult : ErrorResponse
		{
			[JsonProperty("tin", NullValueHandling = NullValueHandling.Ignore)]
			public string Tin { get; set; }

			[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
			public string Name { get; set; }

			[JsonProperty("tinType", NullValueHandling = NullValueHandling.Ignore)]
			public string TinType { get; set; }

			[JsonProperty("responseCode", NullValueHandling = NullValueHandling.Ignore)]
			public int? ResponseCode { get; set; }

			[JsonProperty("responseDescription", NullValueHandling = NullValueHandling.Ignore)]
			public string ResponseDescription { get; set; }
		}

		public class BulkTinMatchRequest
		{
			/// <summary>
			/// Guid is a value type and never null, so this id is always serialized despite the
			/// setting.
			/// </summary>
			[JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
			public Guid Id { get; set; }

			[JsonProperty("contactEmail", NullValueHandling = NullValueHandling.Ignore)]
			public string ContactEmail { get; set; }

			[JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
			public List<Item> Items { get; set; } = new List<Item>();

			public class Item
			{
				[JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
				public string Id { get; set; }

				[JsonProperty("tin", NullValueHandling = NullValueHandling.Ignore)]
				public string Tin { get; set; }

				[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
				public string Name { get; set; }

				[JsonProperty("tinType", NullValueHandling = NullValueHandling.Ignore)]
				public string TinType { get; set; }
			}
		}

		public class BulkTinMatchAck : ErrorResponse
		{
			[JsonProperty("trackingNumber", NullValueHandling = NullValueHandling.Ignore)]
			public string TrackingNumber { get; set; }

			[JsonProperty("submitDate", NullValueHandling = NullValueHandling.Ignore)]
			public string SubmitDate { get; set; }
		}

		public class BulkTinMatchResult
		{
			[JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
			public List<Item> Items { get; set; } = new List<Item>();

			/// <summary>
			/// Adds a code to the request item's fields. Id links each result back to the item that
			/// was sent.
			/// </summary>
			public class Item : BulkTinMatchRequest.Item
			{
				[JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
				public string Code { get; set; }
			}
		}

		/// <summary>
		/// "bulk" and "bulk/{id}" resolve against this base address, and single matches post to the
		/// base itself.
		/// </summary>
		protected static readonly HttpClient httpClient = new HttpClient { BaseAddress = Settings.ServiceAddress("https://api.tax-service.example/irs/tin/"), Timeout = TimeSpan.FromMinutes(5) };

		public async static Task<TinMatchResult> SubmitAsync(TinMatchRequest request)
		{
			TinMatchResult ts = null;
			try
			{
				// The status code is not checked. The body is read as a TinMatchResult either way,
				// so its error fields come from whatever JSON the body holds.
				using (var responseMessage = await httpClient.PostAsJsonAsync("", request))
				{
					ts = await responseMessage.Content.ReadAsAsync<TinMatchResult>();
				}
			}
			catch (Exception)
			{
				// Any exception, such as a timeout or an unreadable body, gives a result whose
				// fields are all null, including Status.
				ts = new TinMatchResult();
			}
			return ts;
		}

		public async static Task<BulkTinMatchAck> SubmitAsync(BulkTinMatchRequest request)
		{
			BulkTinMatchAck ts = null;
			try
			{
				using (var responseMessage = await httpClient.PostAsJsonAsync("bulk", request))
				{
					ts = await responseMessage.Content.ReadAsAsync<BulkTinMatchAck>();
				}
			}
			catch (Exception ex)
			{
				// Status 500 is set here, not by the server. Message holds the full exception text
				// with its stack trace.
				ts = new BulkTinMatchAck { Status = 500, Message = ex.ToString() };
			}
			return ts;
		}

		public async static Task<BulkTinMatchResult> GetAsync(Guid id)
		{
			try
			{
				using (var responseMessage = await httpClient.GetAsync($"bulk/{id}"))
				{
					// The response is disposed only after its content has been read.
					return await responseMessage.Content.ReadAsAsync<BulkTinMatchResult>();
				}
			}
			catch
			{
				// On any failure, callers get an object with an empty Items list instead of null.
				return new BulkTinMatchResult();
			}
		}
	}
}
