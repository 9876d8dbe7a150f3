/*
 * Connects the point-of-sale plugin to two SOAP services and one JSON endpoint. The processing
 * service is reached with the server, login and password settings and answers balance lookups and
 * cheque requests. The entity service is reached with the lk_* settings and stores articles and
 * their group hierarchy. GetOrCreateArticle calls CreateGroupChain, which walks up to four groups
 * through GetOrCreateGroup; each step looks an entity up by pl_externalid with GetEntity, then
 * calls Update with the id that FromXml parsed, or CreateEntity when nothing was found. Every SOAP
 * call builds a fresh client, logs its request and response as XML through ConvertToXml, and
 * closes the client; the processing calls and the campaign lookup catch and log their exceptions,
 * while entity calls let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.IO;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Every member is static and reads endpoints, credentials and identifiers from
    /// Properties.Settings.Default at call time, so a changed setting takes effect on the next
    /// call.
    /// </summary>
    public static class Manzana
    {
        /// <summary>
        /// Поиск клиента
        /// </summary>
        public static ManzanaService.ResponseBase FindClient(string card, string phone)
        {
            // A null card or phone prints as empty text on its side of the bar.
            PluginContext.Log.Info($"Find client: {card}|{phone}");

            try
            {
                // Transport security with Basic credentials means HTTPS, with the configured login
                // and password sent in the HTTP authorization header.
                EndpointAddress address = new EndpointAddress(Properties.Settings.Default.server);
                var service = new ManzanaService.POSProcessingSoapClient(new BasicHttpsBinding
                {
                    Security =
                    {
                        Mode = BasicHttpsSecurityMode.Transport,
                        Transport = new HttpTransportSecurity
                        {
                            ClientCredentialType = HttpClientCredentialType.Basic
                        }
                    }
                }, address);

                service.ClientCredentials.UserName.UserName = Properties.Settings.Default.login;
                service.ClientCredentials.UserName.Password = Properties.Settings.Default.password;

                // Card and MobilePhone stay null when the matching argument is null, so a lookup
                // may use either key or both. RequestID is a new GUID on every call, and DateTime
                // is local time.
                var balance = new ManzanaService.BalanceRequestBase
                {
                    RequestID = Guid.NewGuid().ToString(),
                    Card = card == null ? null : new ManzanaService.Card_Type { Item = card, ItemElementName = ManzanaService.ItemChoiceType.CardNumber },
                    MobilePhone = phone == null ? null : new ManzanaService.MobilePhone_Type { Number = phone },
                    DateTime = DateTime.Now,
                    Organization = Properties.Settings.Default.organization,
                    BusinessUnit = Properties.Settings.Default.buisness_unit,
                    POS = Properties.Settings.Default.pos_id,
                };

                PluginContext.Log.Info(ConvertToXml(balance));

                // Items and ItemsElementName are parallel arrays: the element name at each index
                // tells the serializer which choice element to write for the item at that index,
                // so both must have the same length and order.
                var response = service.ProcessRequest(new ManzanaService.ProcessRequestRequest
                {
                    Items = new ManzanaService.RequestBase[] { balance },
                    ItemsElementName = new ManzanaService.ItemsChoiceType[] { ManzanaService.ItemsChoiceType.BalanceRequest },
                }, Properties.Settings.Default.organization_name);
                // Reached only when ProcessRequest returns; an exception jumps straight to the
                // catch.
                service.Close();

                PluginContext.Log.Info(ConvertToXml(response));

                // Returns the first response item, or null when Items is empty; a null Items
                // throws and ends in the catch.
                return response.Items.FirstOrDefault();
            }
            catch(Exception ex)
            {
                // Any failure, whether transport, authentication or serialization, is logged and
                // reported as null, which is the signal CheckConnection tests.
                PluginContext.Log.Error(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Проверка подключения
        /// </summary>
        public static bool CheckConnection()
        {
            // Sends a balance request with the literal card number "test" and no phone. Any
            // returned item counts as success, so a reply carrying an error code still gives true,
            // while an exception or an empty item list gives false.
            var response = FindClient("test", null);
            return response != null;
        }

        /// <summary>
        /// Запрос на прохождение операцию и получение обратной связи
        /// </summary>
        internal static ManzanaService.ResponseBase Payment(ManzanaService.ChequeRequestBase request)
        {
            PluginContext.Log.Info($"Payment");

            try
            {
                // With neither card nor phone, the cheque goes to the card number in default_card.
                // This writes into the caller's request object, so the caller sees the default
                // card afterwards.
                if(request.Card == null && request.MobilePhone == null)
                {
                    request.Card = new ManzanaService.Card_Type { Item = Properties.Settings.Default.default_card, ItemElementName = ManzanaService.ItemChoiceType.CardNumber };
                }

                // An empty coupon array becomes null, so the request goes out without coupons; a
                // null array stays null.
                if (request.Coupons != null && request.Coupons.Length == 0)
                {
                    request.Coupons = null;
                }

                EndpointAddress address = new EndpointAddress(Properties.Settings.Default.server);
                var service = new ManzanaService.POSProcessingSoapClient(new BasicHttpsBinding
                {
                    Security =
                    {
                        Mode = BasicHttpsSecurityMode.Transport,
                        Transport = new HttpTransportSecurity
                        {
                            ClientCredentialType = HttpClientCredentialType.Basic
                        }
                    }
                }, address);

                service.ClientCredentials.UserName.UserName = Properties.Settings.Default.login;
                service.ClientCredentials.UserName.Password = Properties.Settings.Default.password;

                // Logged after the defaults above are applied, so the log shows the request as
                // sent.
                PluginContext.Log.Info(ConvertToXml(request));

                // Uses the same single-item parallel-array layout as FindClient, here tagged
                // ChequeRequest.
                var response = service.ProcessRequest(new ManzanaService.ProcessRequestRequest
                {
                    Items = new ManzanaService.RequestBase[] { request },
                    ItemsElementName = new ManzanaService.ItemsChoiceType[] { ManzanaService.ItemsChoiceType.ChequeRequest },
                }, Properties.Settings.Default.organization_name);
                service.Close();

                PluginContext.Log.Info(ConvertToXml(response));

                // Returns the first response item or null, and failures below come back as null as
                // in FindClient.
                return response.Items.FirstOrDefault();
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Создать или обновить товар
        /// </summary>
        public static List<EntityService.AttributeKeyValuePair> GetOrCreateArticle(IProduct product, List<IProductGroup> groups)
        {
            // Builds the full attribute set for the product. It creates the article when the
            // entity service has none with this external id, and otherwise updates only the name
            // and price. The returned list is what was sent, so after an update it holds just
            // those two pairs.
            var attributes = new List<EntityService.AttributeKeyValuePair>();

            // Registers the group hierarchy first so the article can point at the innermost group.
            // The value is that group's entity id, or null when groups is null or empty, and in
            // that case pl_articlegroup is left out.
            var group_chain = CreateGroupChain(groups);
            if(!string.IsNullOrEmpty(group_chain))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_articlegroup", Value = group_chain });
            }

            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_externalid", Value = product.Number });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_isactive", Value = "true" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_organizationid", Value = Properties.Settings.Default.organization_id });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_name", Value = product.Name });
            // ToString is called with no culture argument, so the price text follows the current
            // culture's number format.
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_price", Value = product.Price.ToString() });
            if (!string.IsNullOrEmpty(product.Description))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_description", Value = product.Description });
            }
            // pl_String1 repeats the name. The remaining String and DecimalNumber slots carry the
            // foreign description, the category name (null without a category), the four food
            // values, the product type and the measuring unit.
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String1", Value = product.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String2", Value = product.DescriptionForeign });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String3", Value = product.Category?.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber1", Value = product.FoodValueProtein.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber2", Value = product.FoodValueFat.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber3", Value = product.FoodValueCarbohydrate.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber4", Value = product.FoodValueCaloricity.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String4", Value = product.Type.ToString() });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String5", Value = product.MeasuringUnitName });

            // Removes every forward and back slash from each value, e.g. "Tea/Coffee" becomes
            // "TeaCoffee"; null values stay null.
            foreach (var attr in attributes)
            {
                attr.Value = attr.Value?.Replace("/", "").Replace("\\", "");
            }

            // An existing article is recognised only by ErrorCode 0 together with non-empty
            // TableData; any other reply, including an error reply, leads to creation.
            var article = GetEntity("pl_article", product.Number);
            if (article.ErrorCode == 0 && !string.IsNullOrEmpty(article.TableData))
            {
                var values = FromXml(article.TableData);
                // Keeps only pl_name and pl_price, so an update leaves the article's group,
                // descriptions and other fields on the server as they were.
                attributes.RemoveAll(a => a.Key != "pl_name" && a.Key != "pl_price");
                // The article id comes from the pl_articleId attribute of the fetched row; when
                // that attribute is absent, Guid.Empty is passed.
                Update("pl_article", attributes.ToArray(), Guid.Parse(values.FirstOrDefault(a => a.Key == "pl_articleId")?.Value ?? Guid.Empty.ToString()));
            }
            else
            {
                CreateEntity("pl_article", attributes.ToArray());
            }

            return attributes;
        }

        /// <summary>
        /// Создать или обновить простой модификатор
        /// </summary>
        public static List<EntityService.AttributeKeyValuePair> GetOrCreateArticle(ISimpleModifier modifier, List<IProductGroup> groups)
        {
            // Same flow as the product overload, applied to the product behind the simple
            // modifier.
            var product = modifier.Product;

            var attributes = new List<EntityService.AttributeKeyValuePair>();

            var group_chain = CreateGroupChain(groups);
            if (!string.IsNullOrEmpty(group_chain))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_articlegroup", Value = group_chain });
            }

            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_externalid", Value = product.Number });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_isactive", Value = "true" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_organizationid", Value = Properties.Settings.Default.organization_id });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_name", Value = product.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_price", Value = product.Price.ToString() });
            if (!string.IsNullOrEmpty(product.Description))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_description", Value = product.Description });
            }

            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String1", Value = product.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String2", Value = product.DescriptionForeign });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String3", Value = product.Category?.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber1", Value = product.FoodValueProtein.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber2", Value = product.FoodValueFat.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber3", Value = product.FoodValueCarbohydrate.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber4", Value = product.FoodValueCaloricity.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String4", Value = product.Type.ToString() });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String5", Value = product.MeasuringUnitName });

            foreach (var attr in attributes)
            {
                attr.Value = attr.Value?.Replace("/", "").Replace("\\", "");
            }

            var article = GetEntity("pl_article", product.Number);
            if (article.ErrorCode == 0 && !string.IsNullOrEmpty(article.TableData))
            {
                var values = FromXml(article.TableData);
                attributes.RemoveAll(a => a.Key != "pl_name" && a.Key != "pl_price");
                Update("pl_article", attributes.ToArray(), Guid.Parse(values.FirstOrDefault(a => a.Key == "pl_articleId")?.Value ?? Guid.Empty.ToString()));
            }
            else
            {
                CreateEntity("pl_article", attributes.ToArray());
            }

            return attributes;
        }

        /// <summary>
        /// Создать или обновить модификатор-блюдо
        /// </summary>
        public static List<EntityService.AttributeKeyValuePair> GetOrCreateArticle(IChildModifier modifier, List<IProductGroup> groups)
        {
            // Same flow as the product overload, applied to the product behind the child modifier.
            var product = modifier.Product;

            var attributes = new List<EntityService.AttributeKeyValuePair>();

            var group_chain = CreateGroupChain(groups);
            if (!string.IsNullOrEmpty(group_chain))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_articlegroup", Value = group_chain });
            }

            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_externalid", Value = product.Number });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_isactive", Value = "true" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_organizationid", Value = Properties.Settings.Default.organization_id });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_name", Value = product.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_price", Value = product.Price.ToString() });
            if (!string.IsNullOrEmpty(product.Description))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_description", Value = product.Description });
            }
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String1", Value = product.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String2", Value = product.DescriptionForeign });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String3", Value = product.Category?.Name });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber1", Value = product.FoodValueProtein.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber2", Value = product.FoodValueFat.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber3", Value = product.FoodValueCarbohydrate.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_DecimalNumber4", Value = product.FoodValueCaloricity.ToString() ?? "" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String4", Value = product.Type.ToString() });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_String5", Value = product.MeasuringUnitName });

            foreach (var attr in attributes)
            {
                attr.Value = attr.Value?.Replace("/", "").Replace("\\", "");
            }

            var article = GetEntity("pl_article", product.Number);
            if (article.ErrorCode == 0 && !string.IsNullOrEmpty(article.TableData))
            {
                var values = FromXml(article.TableData);
                attributes.RemoveAll(a => a.Key != "pl_name" && a.Key != "pl_price");
                Update("pl_article", attributes.ToArray(), Guid.Parse(values.FirstOrDefault(a => a.Key == "pl_articleId")?.Value ?? Guid.Empty.ToString()));
            }
            else
            {
                CreateEntity("pl_article", attributes.ToArray());
            }

            return attributes;
        }

        /// <summary>
        /// Получить предложения для гостя
        /// </summary>
        internal static string GetPersonalCampaigns(string contactID)
        {
            try
            {
                PluginContext.Log.Info($"GetPersonalCampaigns for {contactID}");

                // Query values are wrapped in %27, the URL-encoded single quote, e.g.
                // contactid=%27abc%27 sends contactid='abc'. The manager_session value travels as
                // SessionId in the same query string.
                var campaign_url = Properties.Settings.Default.campaigns_url + $"?SessionId=%27{Properties.Settings.Default.manager_session}%27&contactid=%27{contactID}%27";

                // The logged URL leaves out the SessionId parameter and shows only the contact id.
                PluginContext.Log.Info(Properties.Settings.Default.campaigns_url + $"?contactid=%27{contactID}%27");

                string response;
                // The WebClient is disposed after the single download; DownloadString throws on an
                // HTTP error status, and the catch handles it.
                using (var client = new System.Net.WebClient())
                    response = client.DownloadString(campaign_url);

                PluginContext.Log.Info(response);

                var result = JsonConvert.DeserializeObject<PersonalCampaign>(response);
                // Joins each entry's Name, or its ProductListName when Name is null, with CRLF,
                // e.g. entries "A" and "B" give "A\r\nB". A null result or null value list returns
                // null, and an empty list makes Aggregate throw, which the catch turns into an
                // empty string.
                return result?.value?.Select(a => a.Name ?? a.ProductListName).Aggregate((a, b) => a + "\r\n" + b);
            }
            catch(Exception ex)
            {
                // Failures return an empty string rather than null, so null reaches the caller
                // only when the JSON has no value list.
                PluginContext.Log.Error(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Создание цепочки групп в формате категория/подкатегория/доп_группа/группа
        /// </summary>
        private static string CreateGroupChain(List<IProductGroup> groups)
        {
            // Null or empty input gives null, which callers treat as "no group attribute".
            if(groups == null || groups.Count == 0)
            {
                return null;
            }

            // Only the last four groups are kept, e.g. six groups drop the first two; the list is
            // mapped in order, with the first kept group taking the outermost level still in use.
            if(groups.Count > 4)
            {
                groups = groups.Skip(groups.Count - 4).ToList();
            }

            // Fewer than four groups fill the innermost levels. With two groups diff is 2, so i
            // runs 2 and 3: groups[0] becomes pl_articleextgroup and groups[1] becomes
            // pl_articlegroup, and category and subcategory stay unused.
            var diff = 4 - groups.Count;
            var result = "";

            var entities = new List<string> { "pl_articlecategory", "pl_articlesubcategory", "pl_articleextgroup", "pl_articlegroup" };
            // parent_entities[i] names the attribute that links level i to the level above it;
            // level 0 has none.
            var parent_entities = new List<string> { null, "pl_articlecategory", "pl_articlesubcategory", "pl_articleextgroup" };

            var group_index = 0;

            for (int i = diff; i < 4; i++)
            {
                var entity = entities[i];
                var parent_entity = parent_entities[i];

                // result starts empty and is replaced by each level's id, so each group is linked
                // to the one before it and the method returns the innermost group's id. The first
                // processed group gets no parent link because its parent id is empty.
                result = GetOrCreateGroup(groups[group_index], entity, parent_entity, result);

                group_index++;
            }

            return result;
        }

        /// <summary>
        /// Преобразование строки XML в список атрибутов
        /// </summary>
        private static List<EntityService.AttributeKeyValuePair> FromXml(string tableData)
        {
            // CDATA markers are removed before parsing, so their content is read as ordinary XML
            // elements of the Items type.
            var serializer = new XmlSerializer(typeof(Items));
            var reader = new StringReader(tableData.Replace("<![CDATA[", "").Replace("]]>", ""));
            Items items = serializer.Deserialize(reader) as Items;

            // as Items gives null when the deserialized object is of another type; malformed XML
            // throws instead.
            if (items == null)
            {
                return null;
            }

            // Converts the pairs under Item into the entity service's pair type with the same
            // keys, e.g. pl_articleId or pl_articlecategoryId.
            return items.Item.AttributeKeyValuePair.Select(a => new EntityService.AttributeKeyValuePair
            {
                Key = a.Key,
                Value = a.Value
            }).ToList();
        }

        /// <summary>
        /// Получить или создать группу в ЛК
        /// </summary>
        internal static string GetOrCreateGroup(IProductGroup group, string group_entity_name, string group_parent_entity_name, string group_parent_id)
        {
            // Looks the group up by its number as pl_externalid; this result decides between
            // update and create below.
            var group_entity = GetEntity(group_entity_name, group.Number);

            var attributes = new List<EntityService.AttributeKeyValuePair>();
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_externalid", Value = group.Number });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_isactive", Value = "true" });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_organizationid", Value = Properties.Settings.Default.organization_id });
            attributes.Add(new EntityService.AttributeKeyValuePair { Key = "pl_name", Value = group.Name });
            // The parent link is sent only when a parent id is known. It goes under the attribute
            // named after the parent entity, e.g. pl_articlecategory holding the category's id.
            if(!string.IsNullOrEmpty(group_parent_id))
            {
                attributes.Add(new EntityService.AttributeKeyValuePair { Key = group_parent_entity_name, Value = group_parent_id });
            }

            // Slashes are removed as for articles, so group names and numbers lose any / or \
            // characters.
            foreach (var attr in attributes)
            {   
                attr.Value = attr.Value?.Replace("/", "").Replace("\\", "");
            }

            // Unlike an article, an existing group is updated with every attribute, including its
            // name and parent link.
            if (group_entity.ErrorCode == 0 && !string.IsNullOrEmpty(group_entity.TableData))
            {
                var values = FromXml(group_entity.TableData);
                Update(group_entity_name, attributes.ToArray(), 
                    Guid.Parse(values?.FirstOrDefault(a => a.Key == group_entity_name + "Id")?.Value ?? Guid.Empty.ToString()));
            }
            else
            {
                CreateEntity(group_entity_name, attributes.ToArray());
            }

            // Fetched again after the write so that a newly created group's id can be read; the
            // create and update responses are not used for this.
            group_entity = GetEntity(group_entity_name, group.Number);
            attributes = FromXml(group_entity.TableData);

            // Returns null when the refetched row has no id attribute; that null becomes the next
            // level's parent id, and that level is then sent without a parent link.
            return attributes.FirstOrDefault(a => a.Key == group_entity_name + "Id")?.Value;
        }

        /// <summary>
        /// Создание сущности в ЛК
        /// </summary>
        public static EntityService.CreateResponse CreateEntity(string entity_name, EntityService.AttributeKeyValuePair[] attributes)
        {
            // Uses lk_server, lk_login and lk_password, which are separate from the processing
            // service settings. Exceptions are not caught here and reach the caller.
            EndpointAddress address = new EndpointAddress(Properties.Settings.Default.lk_server);
            var service = new EntityService.ServiceClient(new BasicHttpsBinding
            {
                Security =
                    {
                        Mode = BasicHttpsSecurityMode.Transport,
                        Transport = new HttpTransportSecurity
                        {
                            ClientCredentialType = HttpClientCredentialType.Basic
                        }
                    }
            }, address);
            service.ClientCredentials.UserName.UserName = Properties.Settings.Default.lk_login;
            service.ClientCredentials.UserName.Password = Properties.Settings.Default.lk_password;

            // SourceName is the fixed text "accounting system" in every entity request.
            var request = new EntityService.CreateRequest
            {
                EntityName = entity_name,
                Attributes = attributes,
                SourceName = "accounting system"
            };
            PluginContext.Log.Info(ConvertToXml(request));

            var response = service.Create(request);
            service.Close();

            PluginContext.Log.Info(ConvertToXml(response));

            return response;
        }

        /// <summary>
        /// Обновление сущности в ЛК
        /// </summary>
        public static EntityService.UpdateResponse Update(string entity_name, EntityService.AttributeKeyValuePair[] attributes, Guid entity_id)
        {
            EndpointAddress address = new EndpointAddress(Properties.Settings.Default.lk_server);
            var service = new EntityService.ServiceClient(new BasicHttpsBinding
            {
                Security =
                    {
                        Mode = BasicHttpsSecurityMode.Transport,
                        Transport = new HttpTransportSecurity
                        {
                            ClientCredentialType = HttpClientCredentialType.Basic
                        }
                    }
            }, address);
            service.ClientCredentials.UserName.UserName = Properties.Settings.Default.lk_login;
            service.ClientCredentials.UserName.Password = Properties.Settings.Default.lk_password;

            // EntityId selects the row to change, and the attribute array carries only the fields
            // to overwrite; GetOrCreateArticle relies on this to change just the name and price.
            var request = new EntityService.UpdateRequest
            {
                EntityName = entity_name,
                Attributes = attributes,
                SourceName = "accounting system",
                EntityId = entity_id
            };
            PluginContext.Log.Info(ConvertToXml(request));

            var response = service.Update(request);
            service.Close();

            PluginContext.Log.Info(ConvertToXml(response));

            return response;
        }

        /// <summary>
        /// Получение данных сущности с ЛК
        /// </summary>
        public static EntityService.GetResponse GetEntity(string entity_name, string external_id)
        {
            EndpointAddress address = new EndpointAddress(Properties.Settings.Default.lk_server);
            var service = new EntityService.ServiceClient(new BasicHttpsBinding
            {
                Security =
                    {
                        Mode = BasicHttpsSecurityMode.Transport,
                        Transport = new HttpTransportSecurity
                        {
                            ClientCredentialType = HttpClientCredentialType.Basic
                        }
                    }
            }, address);
            
            service.ClientCredentials.UserName.UserName = Properties.Settings.Default.lk_login;
            service.ClientCredentials.UserName.Password = Properties.Settings.Default.lk_password;

            // Filters on the single attribute pl_externalid; callers read the reply's ErrorCode
            // and TableData to decide whether a row exists.
            var request = new EntityService.GetRequest
            {
                EntityName = entity_name,
                Attributes = new EntityService.AttributeKeyValuePair[]
                {
                    new EntityService.AttributeKeyValuePair{ Key = "pl_externalid", Value = external_id },
                },
                SourceName = "accounting system"
            };
            PluginContext.Log.Info(ConvertToXml(request));

            var response = service.Get(request);
            service.Close();
            PluginContext.Log.Info(ConvertToXml(response));

            return response;
        }

        /// <summary>
        /// Перевод объекта в формат XML
        /// </summary>
        private static string ConvertToXml(object request)
        {
            // Serializes with the runtime type, so derived request and response types show their
            // own fields; a null argument throws at GetType.
            XmlSerializer serializer = new XmlSerializer(request.GetType());

            StringBuilder sb = new StringBuilder();
            // The StringWriter writes into sb, so the builder holds the whole document once
            // Serialize returns; the XML declaration states UTF-16 because that is the encoding
            // StringWriter reports.
            serializer.Serialize(new StringWriter(sb), request);
            return sb.ToString();
        }
    }
}
