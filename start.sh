#!/usr/bin/env bash
# Starts everything the API needs (PostgreSQL, Redis, the outside-service stand-ins, the mail server)
# and then the API itself on http://127.0.0.1:5000 (Development: Swagger UI at /swagger).
set -e
cd "$(dirname "$0")"
bash scripts/db.sh
bash scripts/redis.sh
bash stubs/start.sh
export ASPNETCORE_ENVIRONMENT=${ASPNETCORE_ENVIRONMENT:-Development}
exec dotnet run --project BELRIVEL.WebApi/src/BELRIVEL.WebApi.csproj --urls "${URLS:-http://127.0.0.1:5000}"
