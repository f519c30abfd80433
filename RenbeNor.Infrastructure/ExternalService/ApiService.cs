/*
 * Sends HTTP requests to the backend with one method per verb and returns response models carrying
 * messages instead of throwing. Each method takes a new client from CreateClient, sends the
 * request, then branches in the same order. A 401 or 403 gives a fixed unauthorized message, a
 * success status has its body parsed with Newtonsoft.Json, and any other status has its body
 * searched for error messages. An outer catch turns send failures, timeouts and cancellation into
 * a single message with Model at its default. Calls share no state beyond the injected factory and
 * the static token read for each client.
 */
namespace RenbeNor.Infrastructure.ExternalService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Http.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using RenbeNor.Application.Interfaces.IServices.IApiServices;
    using RenbeNor.Application.States;
    using RenbeNor.Domain.Common;
    using RenbeNor.Domain.Models.Responses;
    using Constants = RenbeNor.Application.States.Constants;

    /// <summary>
    /// Clients are not cached, so every method call builds and configures its own and header
    /// changes never carry over between calls.
    /// </summary>
    public class ApiService(IHttpClientFactory httpClientFactory) : IApiService
    {
        private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;

        /// <summary>
        /// Every request gets a fresh client from the named "RenbeNor" factory entry, so the
        /// headers below are set on that instance alone and the bearer token is read again at each
        /// call.
        /// </summary>
        private HttpClient CreateClient()
        {
            // A relative requestUrl resolves against whatever base address the "RenbeNor"
            // registration gives this named client.
            HttpClient client = _httpClientFactory.CreateClient("RenbeNor");
            
            // The factory hands out a new HttpClient instance per call, so this Add runs once per
            // instance and the header never piles up.
            client.DefaultRequestHeaders.Add("X-API-KEY", "YOUR_API_KEY");
           
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Application.States.Constants.JWTToken);
            return client;
        }

        /// <summary>
        /// Flattens the public properties of data into text form fields, one per property and named
        /// after it, and posts them as multipart content.
        /// </summary>
        public async Task<ResponseModel<TResponse>> PostFormDataAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                var formDataContent = new MultipartFormDataContent();
                // Properties come from the compile-time TRequest, so extra properties on a derived
                // runtime type are not sent.
                foreach (var property in typeof(TRequest).GetProperties())
                {
                    var value = property.GetValue(data);
                    // Null values and empty strings are skipped, but zero and false are not; for
                    // example Name = "" and Age = 0 sends only the field Age with value "0".
                    if (value != null && (value is not string strValue || !string.IsNullOrEmpty(strValue)))
                    {
                        // Values go through ToString, so nested objects and lists arrive as their
                        // type's string form, and numbers and dates follow the current culture,
                        // such as 1.5 becoming "1,5" under some locales.
                        formDataContent.Add(new StringContent(value.ToString() ?? string.Empty), property.Name);
                    }
                }

                var response = await client.PostAsync(requestUrl, formDataContent, cancellationToken);

                // Both 401 and 403 map to the same message without reading the body, so callers
                // cannot tell them apart.
                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }

                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    // The full response body is written to the console on every successful call.
                    Console.WriteLine($"JSON Response: {jsonResponse}");
                    // This inner try keeps parse failures apart from send failures, so a malformed
                    // success body comes back with the parser's message.
                    try
                    {
                        // Deserialization may return null on an empty or "null" body, and the
                        // caller then receives an empty-response model instead.
                        var jsonResponse1 = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                        return jsonResponse1 ?? new ResponseModel<TResponse>
                        {
                            Message = new List<string> { "Empty response from the server." },
                            Model = default
                        };
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Error deserializing JSON: {ex.Message}");
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { ex.Message },
                            Model = default(TResponse)
                        };
                    }
                }
                else
                {
                    // A failed status is expected to carry a ResponseModel body; only its messages
                    // are kept and Model is dropped.
                    var readAsString = await response.Content.ReadAsStringAsync();
                    // A body that is not valid JSON throws here and is reported by the outer catch
                    // with the parser's message.
                    var validationResponse = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(readAsString);
                    return new ResponseModel<TResponse>
                    {
                        Message = validationResponse.Message,
                        Model = default
                    };
                }
            }
            catch (Exception ex)
            {
                // The outer catch also receives OperationCanceledException, so cancelling through
                // the token yields a message model rather than an exception.
                Console.WriteLine($"An error occurred while executing the PostFormDataAsync request: {ex.Message}");
                return new ResponseModel<TResponse>
                {
                    Message = new List<string> { ex.Message },
                    Model = default // Return default value in case of an exception
                };
            }
        }

        /// <summary>
        /// Unlike the other verbs, a failed status is not parsed here; only the reason phrase is
        /// reported.
        /// </summary>
        public async Task<ResponseModel<TResponse>> GetAsync<TResponse>(string requestUrl, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                // 2000 seconds is about 33 minutes; the setting affects only this client instance,
                // since each call gets its own.
                client.Timeout = TimeSpan.FromSeconds(2000);
                HttpResponseMessage response = await client.GetAsync(requestUrl, cancellationToken);

                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Handle unauthorized response
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }

                // The body is read for every status other than 401 and 403.
                var jsonResponse = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        // A body that does not start with '{' after leading whitespace, such as a
                        // bare array, number or empty string, is read as a raw TResponse and
                        // wrapped with a "Success" message; for example "[1,2]" with TResponse
                        // List<int> gives Model [1,2], and "" gives a default Model.
                        if (!jsonResponse.TrimStart().StartsWith("{"))
                        {
                            var deserializedResponse = JsonConvert.DeserializeObject<TResponse>(jsonResponse);

                            return new ResponseModel<TResponse>
                            {
                                Message = new List<string> { "Success" },
                                Model = deserializedResponse
                            };
                        }

                        // An object body is read as the full envelope; Newtonsoft ignores unknown
                        // members by default, so a bare object TResponse sent without the envelope
                        // ends up with null Message and a default Model.
                        return JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);


                    }
                    catch (JsonException ex)
                    {
                        Console.WriteLine($"Error deserializing JSON: {ex.Message}");
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { ex.Message },
                            Model = default(TResponse)
                        };
                    }
                }
                else
                {
                    // For example a 404 gives "Error: Not Found".
                    var errorResponse = new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Error: " + response.ReasonPhrase },
                        Model = default
                    };
                    return errorResponse;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while executing the GetAsync request: {ex.Message}");
                return new ResponseModel<TResponse>
                {
                    Message = new List<string> { ex.Message },
                    Model = default // Return default value in case of an exception
                };
            }
        }

        /// <summary>
        /// The request body is serialized with System.Net.Http.Json, whose web defaults give
        /// camelCase names, while responses are parsed with Newtonsoft, so the request and response
        /// sides use different naming and converter rules.
        /// </summary>
        public async Task<ResponseModel<TResponse>> PostAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                HttpResponseMessage response = await client.PostAsJsonAsync(requestUrl, data, cancellationToken);

                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Handle unauthorized response
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }

                if (response.IsSuccessStatusCode)
                {
                    string jsonResponse = await response.Content.ReadAsStringAsync();
                    // An empty success body is reported as a message instead of being
                    // deserialized.
                    if (string.IsNullOrEmpty(jsonResponse))
                    {
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { "Empty response from the server." },
                            Model = default
                        };
                    }
                    try
                    {
                        return JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                    }
                    catch (Exception ex)
                    {
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { ex.Message },
                            Model = default
                        };
                    }
                }
                else
                {
                    // Error bodies are tried in two shapes: ErrorResponse first, then the
                    // ResponseModel envelope.
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(jsonResponse))
                    {
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { "Empty error response from the server." },
                            Model = default
                        };
                    }
                    try
                    {
                        var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(jsonResponse);

                        // The ErrorResponse message list is used only when it holds at least one
                        // entry; an empty list falls through to the envelope parse below.
                        if (errorResponse?.Message != null && errorResponse.Message.Count > 0)
                        {
                            var errorMessages = errorResponse.Message;
                            return new ResponseModel<TResponse>
                            {
                                Message = errorMessages,
                                Model = default
                            };
                        }
                        // Unlike the other verbs, this path keeps the Model the server sent along
                        // with the error messages.
                        var validationResponse = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                        // A missing message list becomes an empty list, so Message is not null on
                        // this path.
                        var messages = validationResponse?.Message ?? [];
                        return new ResponseModel<TResponse>
                        {
                            Message = messages,
                            Model = validationResponse.Model
                        };

                    }
                    catch (Exception ex)
                    {
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { ex.Message },
                            Model = default
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ResponseModel<TResponse>
                {
                    Message = new List<string> { ex.Message },
                    Model = default
                };
            }
        }

        /// <summary>
        /// The error branch first tries a ResponseModelProjectStatus shape with a lowercase message
        /// list before falling back to the envelope.
        /// </summary>
        public async Task<ResponseModel<TResponse>> PutAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                HttpResponseMessage response = await client.PutAsJsonAsync(requestUrl, data, cancellationToken);

                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Handle unauthorized response
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }

                if (response.IsSuccessStatusCode)
                {
                    string jsonResponse = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(jsonResponse))
                    {
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { "Empty response from the server." },
                            Model = default
                        };
                    }
                    try
                    {
                        return JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                    }
                    catch (Exception ex)
                    {

                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { ex.Message },
                            Model = default
                        };
                    }
                }
                else
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    // This parse sits outside the inner try, so a malformed error body is reported
                    // through the outer catch.
                    var responseModel = JsonConvert.DeserializeObject<ResponseModelProjectStatus>(jsonResponse);


                    // A non-null list is returned as it is, even when empty, and Model stays at
                    // its default.
                    if (responseModel != null && responseModel.message != null)
                    {
                        return new ResponseModel<TResponse> { Message = responseModel.message };
                    }
                    else
                    {

                        // An empty body reaches this point because deserializing "" yields null in
                        // the step above.
                        if (string.IsNullOrEmpty(jsonResponse))
                        {
                            return new ResponseModel<TResponse>
                            {
                                Message = new List<string> { "Empty error response from the server." },
                                Model = default
                            };
                        }
                        try
                        {
                            // Only the messages are kept; Model is reset to default whatever the
                            // body held.
                            var errorResponse = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                            var message = errorResponse?.Message ?? [];
                            return new ResponseModel<TResponse>
                            {
                                Message = message,
                                Model = default
                            };
                        }
                        catch (Exception ex)
                        {
                            return new ResponseModel<TResponse>
                            {
                                Message = new List<string> { ex.Message },
                                Model = default
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return new ResponseModel<TResponse>
                {
                    Message = new List<string> { ex.Message },
                    Model = default
                };
            }
        }

        /// <summary>
        /// When TResponse is bool, the success body is parsed a second time so the flag can be
        /// returned through the generic type.
        /// </summary>
        public async Task<ResponseModel<TResponse>> DeleteAsync<TResponse>(string requestUrl, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                HttpResponseMessage response = await client.DeleteAsync(requestUrl, cancellationToken);
                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Handle unauthorized response
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }

                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();

                    try
                    {
                        // The body is parsed as the generic envelope first, and that result is
                        // used unless TResponse is bool.
                        var responsewithoutbol = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                        // For bool the model is boxed to object and cast back to TResponse, since
                        // C# does not allow a direct cast from bool to an open generic type.
                        if (typeof(TResponse) == typeof(Boolean))
                        {
                            var responseWithoutBol = JsonConvert.DeserializeObject<ResponseModel<Boolean>>(jsonResponse);
                            return new ResponseModel<TResponse>
                            {
                                Message = responseWithoutBol.Message,
                                Model = (TResponse)(object)(responseWithoutBol.Model),
                            };
                        }
                        // Deserializing an empty or "null" body yields null, which is replaced by
                        // an empty-response message here.
                        return responsewithoutbol ?? new ResponseModel<TResponse>
                        {
                            Message = new List<string> { "Empty response from the server." },
                            Model = default
                        };
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Error deserializing JSON: {ex.Message}");
                        return new ResponseModel<TResponse>
                        {
                            Message = new List<string> { ex.Message },
                            Model = default
                        };
                    }
                }
                else
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var responseModel1 = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);


                    // Only the first server message is kept; for example ["Not found", "Id
                    // invalid"] returns ["Not found"], with Model at its default.
                    return new ResponseModel<TResponse> { Message = new List<string>() { responseModel1.Message.FirstOrDefault() } }; ;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while executing the DeleteAsync request: {ex.Message}");
                return new ResponseModel<TResponse>
                {
                    Message = new List<string> { ex.Message },
                    Model = default // Return default value in case of an exception
                };
            }
        }

        /// <summary>
        /// The caller builds the multipart content and passes it in.
        /// </summary>
        public async Task<ResponseModel<TResponse>> PutFormDataAsync<TRequest, TResponse>(string requestUrl, MultipartFormDataContent formDataContent,CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                HttpResponseMessage response = await client.PutAsync(requestUrl, formDataContent, cancellationToken);

                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Handle unauthorized response
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }
                if (response.IsSuccessStatusCode)
                {
                    string jsonResponse = await response.Content.ReadAsStringAsync();
                   // A success body is returned as the deserialized envelope without an empty-body
                   // check, and malformed JSON is reported by the outer catch.
                   return JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                }
                else
                {
                    var content = response.ReasonPhrase;
                    var readAsString = await response.Content.ReadAsStringAsync();

                    // As in PostAsync, a non-empty ErrorResponse message list wins; otherwise the
                    // envelope is parsed and its Model is kept when parsing succeeds.
                    var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(readAsString);

                    if (errorResponse?.Message != null && errorResponse.Message.Count > 0)
                    {
                        var errorMessages = errorResponse.Message;
                        return new ResponseModel<TResponse>
                        {
                            Message = errorMessages,
                            Model = default
                        };
                    }
                    var validationResponse = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(readAsString);
                    // A missing message list becomes an empty list.
                    var messages = validationResponse?.Message ?? [];
                    return new ResponseModel<TResponse>
                    {
                        Message = messages,
                        Model = validationResponse != null ? validationResponse.Model : default
                    };

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while executing the PutFormDataAsync request: {ex.Message}");
                return new ResponseModel<TResponse>
                {
                    Message = new List<string>
                    {
                        ex.Message,
                    },
                    Model = default // Return default value in case of an exception
                };
            }
        }

        /// <summary>
        /// Same flow as PutFormDataAsync, sent as POST: the caller supplies the multipart body, and
        /// the error branch reads ErrorResponse first, then the envelope.
        /// </summary>
        public async Task<ResponseModel<TResponse>> PostFormDataAsync<TRequest, TResponse>(string requestUrl, MultipartFormDataContent formDataContent, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                HttpResponseMessage response = await client.PostAsync(requestUrl, formDataContent, cancellationToken);

                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    // Handle unauthorized response
                    return new ResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized" },
                        Model = default
                    };
                }
                if (response.IsSuccessStatusCode)
                {
                    string jsonResponse = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<ResponseModel<TResponse>>(jsonResponse);
                }
                else
                {
                    var content = response.ReasonPhrase;
                    var readAsString = await response.Content.ReadAsStringAsync();

                    // A non-empty ErrorResponse message list is returned as it is; otherwise the
                    // envelope below supplies both messages and Model.
                    var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(readAsString);

                    if (errorResponse?.Message != null && errorResponse.Message.Count > 0)
                    {
                        var errorMessages = errorResponse.Message;
                        return new ResponseModel<TResponse>
                        {
                            Message = errorMessages,
                            Model = default
                        };
                    }
                    var validationResponse = JsonConvert.DeserializeObject<ResponseModel<TResponse>>(readAsString);
                    var messages = validationResponse?.Message ?? [];
                    return new ResponseModel<TResponse>
                    {
                        Message = messages,
                        Model = validationResponse != null ? validationResponse.Model : default
                    };

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while executing the PutFormDataAsync request: {ex.Message}");
                return new ResponseModel<TResponse>
                {
                    Message = new List<string>
                    {
                        ex.Message,
                    },
                    Model = default // Return default value in case of an exception
                };
            }
        }

        /// <summary>
        /// Returns results split into Success and Failure item lists. Model is always non-null when
        /// a body parses into the model, with empty lists filling any gaps, but it is null after
        /// 401 or 403, after a null parse, on a parse error and on an exception, so callers need to
        /// check it.
        /// </summary>
        public async Task<AddUpdateStatusResponseModel<TResponse>> PostAddUpdateStatusAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default)
        {
            try
            {
                HttpClient client = CreateClient();
                HttpResponseMessage response = await client.PostAsJsonAsync(requestUrl, data, cancellationToken);

                // The body is read and logged before the status check, so 401 and 403 responses
                // are also read in full and printed.
                var responseofraw = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"Raw JSON response: {responseofraw}");
                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    return new AddUpdateStatusResponseModel<TResponse>
                    {
                        Message = new List<string> { "Unauthorized access. Please check your credentials." },
                        Model = null
                    };
                }

                if (response.IsSuccessStatusCode)
                {
                    // An empty success body still gets a Model with two empty lists, so callers
                    // can iterate Success and Failure without a null check.
                    if (string.IsNullOrEmpty(responseofraw))
                    {
                        return new AddUpdateStatusResponseModel<TResponse>
                        {
                            Message = new List<string> { "Received an empty response from the server." },
                            Model = new ResponseModelDetails<TResponse>
                            {
                                Success = new List<ResponseItem<TResponse>>(),
                                Failure = new List<ResponseItem<TResponse>>()
                            }
                        };
                    }
                    try
                    {
                        // A missing Message or Model in the parsed body is replaced by an empty
                        // list or an empty pair of lists.
                        var response1 = JsonConvert.DeserializeObject<AddUpdateStatusResponseModel<TResponse>>(responseofraw);
                        if (response1 != null)
                        {
                            var response2 = new AddUpdateStatusResponseModel<TResponse>
                            {
                                Message = response1.Message ?? new List<string>(),
                                Model = response1.Model ?? new ResponseModelDetails<TResponse>
                                {
                                    Success = new List<ResponseItem<TResponse>>(),
                                    Failure = new List<ResponseItem<TResponse>>()
                                }
                            };
                            return response2;
                        }
                        else
                        {
                            return new AddUpdateStatusResponseModel<TResponse>
                            {
                                Message = new List<string> { "Deserialized response data is null." },
                                Model = null
                            };
                        }

                    }
                    catch (JsonSerializationException ex)
                    {
                        return new AddUpdateStatusResponseModel<TResponse>
                        {
                            Message = new List<string> { "Error deserializing response: " + ex.Message },
                            Model = null
                        };
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(responseofraw))
                    {
                        return new AddUpdateStatusResponseModel<TResponse>
                        {
                            Message = new List<string> { "Received an empty error response from the server." },
                            Model = null
                        };
                    }
                    try
                    {
                        // Error bodies are parsed into the same success/failure shape, so a server
                        // can report partial results alongside a failed status.
                        var responseo = JsonConvert.DeserializeObject<AddUpdateStatusResponseModel<TResponse>>(responseofraw);
                        if (responseo != null)
                        {
                            var response3 = new AddUpdateStatusResponseModel<TResponse>
                            {
                                Message = responseo.Message ?? [],
                                Model = responseo.Model ?? new ResponseModelDetails<TResponse>
                                {
                                    Success = [],
                                    Failure = []
                                }
                            };
                            return response3;
                        }
                        else
                        {
                            return new AddUpdateStatusResponseModel<TResponse>
                            {
                                Message = new List<string> { "Unknown error occurred." },
                                Model = null
                            };
                        }
                    }
                    catch (JsonSerializationException ex)
                    {
                        return new AddUpdateStatusResponseModel<TResponse>
                        {
                            Message = new List<string> { "Error deserializing error response: " + ex.Message },
                            Model = null
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // The prefix tells an exception apart from a message the server sent; no other
                // method in this class adds one.
                return new AddUpdateStatusResponseModel<TResponse>
                {
                    Message = new List<string> { "An exception occurred: " + ex.Message },
                    Model = null
                };
            }
        }

    }
}
